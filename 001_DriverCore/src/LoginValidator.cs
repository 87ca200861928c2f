/*
 * Decides whether the current driver is logged in on this device by reading a passphrase from the
 * key store and asking the login service, turning each outcome into a DriverLoginStatus. Both
 * interface methods start the same login() computation as a Task. login() obtains the passphrase
 * and hands it to loginWithPassphrase, which builds the device details and request and parses the
 * HTTP response. A missing passphrase, a missing driver and a request that cannot be made become
 * status values instead of exceptions. Other passphrase errors are logged and reported with
 * reportingData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    [Serializable]
    public class LoginValidator : ILoginValidator
    {
        internal ILogger logger;
        internal IHttpService httpService;
        internal IEnvironmentManager envManager;
        internal ICurrentDriver driver;
        internal IDeviceModel deviceModel;
        internal IDatabaseService database;
        internal IAppCenterTrackUtils appCenterUtils;
        internal Func<string, string, string> getValue;
        internal Dictionary<string, string> reportingData;
        internal Func<bool> isOnline;

        public LoginValidator(ILogger logger, IHttpService httpService, IEnvironmentManager envManager, ICurrentDriver driver, IDeviceModel deviceModel, IDatabaseService database, IAppCenterTrackUtils appCenterUtils, IKeyStoreManager keyStore)
        {
            this.logger = logger;
            this.httpService = httpService;
            this.envManager = envManager;
            this.driver = driver;
            this.deviceModel = deviceModel;
            this.database = database;
            this.appCenterUtils = appCenterUtils;
            // Wraps the key store lookup as a plain delegate so AuthUtil.GetPassphrase can read
            // keys with a fallback value.
            getValue = (key, fallback) => keyStore.GetValue(key, fallback);
            // The device id is read once here, so every later report from this instance carries
            // the id the device had at construction.
            reportingData = new Dictionary<string, string> { { "resourceRequest", "LoginStatus" }, { "deviceId", deviceModel.DeviceID } };
            isOnline = () => deviceModel.IsOnline;
        }

        Task<DriverLoginStatus> ILoginValidator.IsDeviceSharedAndDriverLoggedOut()
        {
            // Only a device with at least two recorded drivers triggers the network check. A count
            // of 0 or 1 answers IsNotShared without reading the passphrase or making a request.
            if (database.GetDriverCountForDevice() >= 2)
            {
                return FSharpAsync.StartAsTask(login(), null, null);
            }

            return Task.Run(() => DriverLoginStatus.IsNotShared);
        }

        Task<DriverLoginStatus> ILoginValidator.GetDriverLoginStatus()
        {
            return FSharpAsync.StartAsTask(login(), null, null);
        }

        #region FSharpMethods
        internal RequestDeviceDetails requestDetails(AuthUtil.Passphrase passphrase)
        {
            return new RequestDeviceDetails(deviceModel.OS, deviceModel.AppVersion, deviceModel.DeviceID, passphrase, envManager.Env());
        }

        internal FSharpAsync<DriverLoginStatus> loginWithPassphrase(AuthUtil.Passphrase passphrase)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // OfNullable turns a missing current driver id into None (null), which ends in
            // IsNotLoggedIn without any request.
            var driverId = OptionModule.OfNullable(driver.CurrentDriverId);
            if (driverId != null)
            {
                var driverIdNumber = driverId.Value;
                // MakeRequest is called right away, while the async is being built, and receives
                // the isOnline delegate. A null result means no request could be made, which is
                // tracked as the device being offline.
                var request = httpService.MakeRequest(isOnline, LoginServicePure.createLoginRequest(requestDetails(passphrase), new LoginRequest(driverIdNumber, false)));
                if (request != null)
                {
                    var response = request.Value;
                    return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<DriverLoginStatus>>(_ =>
                        builder.Bind(response, FuncConvert.FromFunc<HttpResponse, FSharpAsync<DriverLoginStatus>>(httpResponse =>
                            builder.Return(LoginServicePure.parseDriverLoginStatus(httpResponse))))));
                }

                // This is tracked when the async is built, before the caller awaits it, and the
                // caller then gets Error.
                appCenterUtils.TrackWthArgs("Device Offline - Failed http call", reportingData);
                return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<DriverLoginStatus>>(_ => builder.Return(DriverLoginStatus.Error)));
            }

            return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<DriverLoginStatus>>(_ => builder.Return(DriverLoginStatus.IsNotLoggedIn)));
        }

        internal FSharpAsync<DriverLoginStatus> login()
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Map runs loginWithPassphrase only when the passphrase was read successfully. The
            // result holds either the login computation or the read exception.
            var result = ResultModule.Map(FuncConvert.FromFunc<AuthUtil.Passphrase, FSharpAsync<DriverLoginStatus>>(loginWithPassphrase), AuthUtil.GetPassphrase(getValue));
            if (result.IsError)
            {
                var exception = result.ErrorValue;

                // A missing passphrase means no one has logged in, so it is neither logged nor
                // reported and yields IsNotLoggedIn.
                if (exception is AuthUtil.MissingPassphrase)
                {
                    return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<DriverLoginStatus>>(_ => builder.Return(DriverLoginStatus.IsNotLoggedIn)));
                }

                var format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("Error getting passphrase: %s\n%s"));
                logger.LogMessage(FSharpFunc<string, string>.InvokeFast(format, exception.Message, exception.StackTrace), LogLevel.Error, null);
                appCenterUtils.Report(exception, reportingData);

                return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<DriverLoginStatus>>(_ => builder.Return(DriverLoginStatus.Error)));
            }

            return result.ResultValue;
        }
        #endregion
    }
}
