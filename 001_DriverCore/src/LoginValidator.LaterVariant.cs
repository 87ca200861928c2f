/*
 * Works out whether the driver counts as logged in and returns the status as an F# async. Login
 * checks the device ID against the association service: an active association gives LoggedIn at
 * once. Otherwise it requests the active device configuration and turns the HTTP response into a
 * status through parseDriverLoginStatus. loginWithPassphrase instead derives the status from
 * device connectivity and the client's IsInLogin flag. The constructor fills fields that the rest
 * of the partial class shares.
 */
using System.Net.Http;
using Driver.Core.Http;
using Driver.Core.Http.AuthUtil;
using Driver.Core.Results;
using FSharp.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Driver.Core.LoginServicePure;
using static Driver.Core.Http.HttpServiceResponseUtil;

namespace Driver.Core {
    public partial class LoginValidator {
        internal readonly IKeyStoreManager keyStore;
        internal readonly IDeviceModel deviceModel;
        internal readonly ILogger logger;
        internal readonly ILocationService locationService;
        internal readonly ISecureStorageSource advancedKeyStoreExposed;
        internal readonly IAssociationService associationService;
        /// <summary>
        /// The secure storage source is kept under the field name advancedKeyStoreExposed.
        /// </summary>
        public LoginValidator(ILogger logger, ILocationService locationService, IKeyStoreManager keyStore, ISecureStorageSource securedStoreSource, IDeviceModel deviceModel, IAssociationService associationService) {
            this.logger = logger;
            this.locationService = locationService;
            this.keyStore = keyStore;
            this.advancedKeyStoreExposed = securedStoreSource;
            this.deviceModel = deviceModel;
            this.associationService = associationService;
        }

        /// <summary>
        /// An offline device is reported as LoggedIn without reading the client flag; online, the
        /// result follows IsInLogin.
        /// </summary>
        FSharpAsync<DriverLoginStatus> loginWithPassphrase(Passphrase passphrase) {
            var request = nzApiClientService.PostPassphraseLogin(passphrase);
            var isDriverLoggedIn = nzApiClientService.IsInLogin;
            if (!deviceModel.IsOnline) {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(DriverLoginStatus.LoggedIn);
            }
            else {
                var isInLoginTrue = true;
                // isInLoginTrue is always true, so only isDriverLoggedIn decides the branch.
                if (isDriverLoggedIn && isInLoginTrue) {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(DriverLoginStatus.LoggedIn);
                }
                else {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(DriverLoginStatus.LoggedOut);
                }
            }
        }

        /// <summary>
        /// Delay keeps the request from being bound until the returned async runs, and each run
        /// binds it again.
        /// </summary>
        FSharpAsync<DriverLoginStatus> parseLoginWithPassphrase(FSharpAsync<HttpResponse> request) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<DriverLoginStatus>>.FromConverter(_ =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(request, FSharpFunc<HttpResponse, FSharpAsync<DriverLoginStatus>>.FromConverter(response => {
                    // The whole response, whatever its status code, is left to
                    // parseDriverLoginStatus to map.
                    var status = parseDriverLoginStatus(response);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(status);
                }))));

        public FSharpAsync<DriverLoginStatus> Login() {
            // The app name comes from the shared NZApiClientService singleton.
            return Login(NZApiClientService.instance.AppName);
        }
        public FSharpAsync<DriverLoginStatus> Login(string appName) {
            // AsyncDelay defers the association check, so the device ID and association are read
            // when the async runs, not when Login is called.
            return AsyncDelay(() => associationStatus());
        }
        FSharpAsync<DriverLoginStatus> associationStatus() {
            var deviceId = deviceModel.DeviceID;
            if (associationService.HasActiveAssociation(deviceId)) {
                logger.LogMessage("Device has association, returning logged in", LogLevel.Debug);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(DriverLoginStatus.LoggedIn);
            }
            else {
                // Only the no-association case reaches the network.
                logger.LogMessage("Device does not have association, attempting to refresh config from API", LogLevel.Debug);
                return AsyncDelay(() => getActiveDeviceConfiguration());
            }
        }
        FSharpAsync<DriverLoginStatus> getActiveDeviceConfiguration() {
            var request = nzApiClientService.GetActiveDeviceConfiguration();
            return parseLoginWithPassphrase(request);
        }
    }
}
