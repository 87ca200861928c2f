/*
 * Fetches device settings over HTTP and exposes the update to ISettingsUpdateService callers as a
 * Task. getSettings does its passphrase lookup and request creation eagerly, when it is called.
 * Only the handling of the response is deferred, by wrapping it in a closure passed to the async
 * builder's Delay. It takes one of three paths: a request exists, the device is offline, or the
 * passphrase failed. Each path returns a delayed workflow, and the offline and failure paths also
 * report through the tracking utilities using the shared reportingData.
 */
using Driver.Core;
using Driver.Core.Http;
using FSharp.Data;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using system = System;


namespace Driver.Core
{
    [system.Serializable]
    public class SettingsService : ISettingsUpdateService
    {
        /// <summary>
        /// Starts the deferred updateSettings workflow and returns it as a Task. Passing null for
        /// both options and cancellation token uses the defaults.
        /// </summary>
        System.Threading.Tasks.Task<System.Boolean> ISettingsUpdateService.UpdateSettings() 
        {
            var _this = this;
            FSharpAsync<System.Boolean> _tmp0 = _this.updateSettings();
            return FSharpAsync.StartAsTask(_tmp0, null, null);
        }
        
        internal IPersistSettings settingsService;
        
        internal ILogger logger;
        
        internal IKeyStoreManager keyStoreManager;
        
        internal Driver.Core.Http.IHttpService httpService;
        
        internal Driver.Core.Http.IEnvironmentManager envManager;
        
        internal IDeviceModel deviceModel;
        
        internal IAssociationService associationService;
        
        internal IAppCenterTrackUtils appCenterUtils;
        
        internal system.Func<System.Boolean> isOnline;
        
        internal System.Collections.Generic.Dictionary<System.String, System.String> reportingData;

        public SettingsService(IPersistSettings settingsService, ILogger logger, IKeyStoreManager keyStoreManager, IHttpService httpService, IEnvironmentManager envManager, IDeviceModel deviceModel, IAssociationService associationService, IAppCenterTrackUtils appCenterUtils)
        {
            this.settingsService = settingsService;
            this.logger = logger;
            this.keyStoreManager = keyStoreManager;
            this.httpService = httpService;
            this.envManager = envManager;
            this.deviceModel = deviceModel;
            this.associationService = associationService;
            this.appCenterUtils = appCenterUtils;
            // Reads deviceModel.IsOnline each time it is invoked, so connectivity is checked at
            // request time. The lambda captures the constructor parameter, not the field.
            isOnline = () => deviceModel.IsOnline;
            // Built once, so deviceId is fixed at construction. Both the offline tracking event
            // and the passphrase error report send these same entries.
            reportingData = new System.Collections.Generic.Dictionary<System.String, System.String> { { "resourceRequest", "Settings" }, { "deviceId", deviceModel.DeviceID } };
        }
        
        internal FSharpAsync<FSharpOption<SettingsModel>> getSettings()
        {
            var _this = this;
            var FSharp_this = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Runs synchronously when getSettings is called, not when the returned async starts.
            // The passphrase function is built from a closure over this instance.
            FSharpResult<Driver.Core.Http.AuthUtil.Passphrase, system.Exception> passphraseResult = Driver.Core.Http.AuthUtil.GetPassphrase(new system.Func<System.String, System.String, System.String>(new PassphraseClosure(_this).Invoke));
            if (passphraseResult.IsOk)
            {
                FSharpOption<FSharpAsync<HttpResponse>> httpResponse = _this.httpService.MakeRequest(_this.isOnline, DepotSettingsService.createUpdateSettingsRequst(new RequestDeviceDetails(_this.deviceModel.OS, _this.deviceModel.AppVersion, _this.deviceModel.DeviceID, passphraseResult.ResultValue, _this.envManager.Env())));
                // An F# None option is represented as null, so this branch runs only when
                // MakeRequest returned Some request.
                if (!(httpResponse is null))
                {
                    FSharpOption<FSharpAsync<HttpResponse>> _tmp0 = httpResponse;
                    FSharpAsync<HttpResponse> e = _tmp0.Value;
                    return FSharp_this.Delay<FSharpOption<SettingsModel>>(new ReadSettingsResponseClosure(_this, e));
                }
                else
                {
                    _this.appCenterUtils.TrackWthArgs("Device Offline - Failed http call", _this.reportingData);
                    return FSharp_this.Delay<FSharpOption<SettingsModel>>(new OfflineSettingsClosure());
                }
            }
            else
            {
                {
                    system.Exception e = passphraseResult.ErrorValue;
                    ILogger _tmp1 = _this.logger;
                    // The format has two %s slots. InvokeFast fills them with the exception's
                    // message and stack trace in that order.
                    FSharpFunc<System.String, FSharpFunc<System.String, System.String>> _tmp2 = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<System.String, FSharpFunc<System.String, System.String>>, Unit, System.String, System.String, system.Tuple<System.String, System.String>>("Error getting passphrase: %s\n%s"));
                    _tmp1.LogMessage(FSharpFunc<System.String, System.String>.InvokeFast(_tmp2, e.Message, e.StackTrace), LogLevel.Error, null);
                    IAppCenterTrackUtils _tmp3 = _this.appCenterUtils;
                    _tmp3.Report(e, _this.reportingData);
                    return FSharp_this.Delay<FSharpOption<SettingsModel>>(new PassphraseFailedClosure());
                }
            }
        }
        
        /// <summary>
        /// Only builds the deferred workflow. The closure's work runs when the async is started,
        /// for example through UpdateSettings.
        /// </summary>
        internal FSharpAsync<System.Boolean> updateSettings()
        {
            var _this = this;
            var FSharp_this = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return FSharp_this.Delay<System.Boolean>(new UpdateSettingsClosure(_this));
        }
    }
}
