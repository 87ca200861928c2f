/*
 * Registers the app's core services with the MvvmCross IoC container as lazily constructed
 * singletons, each built on its first resolve. register() adds the driver services and then calls
 * registerGeocodingServices() for the HTTP, geolocator, connectivity and geocoding services,
 * followed by the rules engine and the error reporter. A nested class adapts Xamarin.Essentials
 * SecureStorage to the app's ISecureStorage interface.
 */
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Driver.Core;
using Driver.Core.Http;
using Driver.Core.Location;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;

namespace Driver.Core
{
    public static class Setup
    {
        public static void registerGeocodingServices()
        {
            Mvx.LazyConstructAndRegisterSingleton<IHttpService, HttpService>();
            Mvx.LazyConstructAndRegisterSingleton<IGeolocator>(() => CrossGeolocator.Current);
            Mvx.LazyConstructAndRegisterSingleton<IConnectivity>(() => CrossConnectivity.Current);
            Mvx.LazyConstructAndRegisterSingleton<IGeocodingService, GeocodingService>();

            // Sets accuracy on CrossGeolocator.Current, the same object the factory above returns,
            // so the setting applies whether or not that registration has been resolved yet.
            CrossGeolocator.Current.DesiredAccuracy = 10;
        }
        
        public static void register()
        {
            Mvx.LazyConstructAndRegisterSingleton<ILocationManager, LocationManager>();
            Mvx.LazyConstructAndRegisterSingleton<ILoginValidator, LoginValidator>();
            Mvx.LazyConstructAndRegisterSingleton<IDepotLogoutService, DepotLogoutService>();
            Mvx.LazyConstructAndRegisterSingleton<IDepotLoginService, DepotLoginService>();
            Mvx.LazyConstructAndRegisterSingleton<IHereMapsService, HereMapsService>();
            Mvx.LazyConstructAndRegisterSingleton<ISettingsUpdateService, SettingsService>();
            Mvx.LazyConstructAndRegisterSingleton<ISecureStorage>(() => new SecureStorageImplementation());
            Mvx.LazyConstructAndRegisterSingleton<IAuthService, AuthService>();
            Mvx.LazyConstructAndRegisterSingleton<ILogbookDriverService, LogbookDriverService>();
            Mvx.LazyConstructAndRegisterSingleton<IVehicleService, VehicleWorkflow>();

            // Construction is deferred, so these registrations only need to exist before anything
            // resolves them.
            registerGeocodingServices();

            Mvx.LazyConstructAndRegisterSingleton<IRulesEngine, RuleEngineService>();

            Mvx.LazyConstructAndRegisterSingleton<IWebErrorReporter, WebErrorReporter>();
        }

        /// <summary>
        /// Explicit interface implementation, so GetAsync and SetAsync are reachable only through
        /// an ISecureStorage reference.
        /// </summary>
        internal sealed class SecureStorageImplementation : ISecureStorage
        {
            Task<string> ISecureStorage.GetAsync(string key)
            {
                return SecureStorage.GetAsync(key);
            }

            Task ISecureStorage.SetAsync(string key, string value)
            {
                return SecureStorage.SetAsync(key, value);
            }
        }
    }
}
