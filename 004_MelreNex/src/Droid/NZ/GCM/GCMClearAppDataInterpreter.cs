/*
 * Handles a push payload asking the app to drop its device association. When the "unsubscribed" or
 * "unsubscribe" entry equals "true", it reports the removal, logs it and passes the Android
 * context to RemoveAssociationScreenActivity.ClearAppData. Other payloads pass through untouched,
 * so it can sit in a list of interpreters that all see every message.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Driver.Core;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Activities;
using Microsoft.AppCenter;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.GCM
{
    public class GCMClearAppDataInterpreter : IGCMMessageInterpreter
    {
        private readonly ILogger _logger;
        private readonly Android.Content.Context _context;
        private readonly IAppCenterTrackUtils _appCenter;
        private readonly IDriverManager _driverManager;

        public GCMClearAppDataInterpreter(Android.Content.Context context, ILogger logger, IAppCenterTrackUtils appCenter)
        {
            _context = context;
            _logger = logger;
            _appCenter = appCenter;
            // The driver manager comes from the MvvmCross container rather than from the
            // constructor, so the container must be set up before this object is built.
            _driverManager = Mvx.Resolve<IDriverManager>();
        }

        private string GetAppCenterId()
        {
            var idAsync = AppCenter.GetInstallIdAsync();
            // Blocks the calling thread until the install id task completes.
            idAsync.Wait();

            return idAsync.Result?.ToString();
        }

        public void Interpret(IDictionary<string, string> data)
        {
            if (!ShouldClearAppData(data)) return;

            new MelreNex.Droid.NZ.Util.AppCenterReporter().Report("Removing Device Association");
            _logger.LogMessage("GCM Request to remove association!", LogLevel.Info, GetType().Name);
            RemoveAssociationScreenActivity.ClearAppData(_context);
        }

        private bool ShouldClearAppData(IDictionary<string, string> data)
        {
            var unsubscribed = false;
            var unsubscribe = false;

            // Matching is exact and case-sensitive, so "True" or "1" does not trigger clearing.
            // Either key alone is enough.
            if (data.ContainsKey("unsubscribed") && data["unsubscribed"] == "true")
            {
                unsubscribed = true;
            }

            if (data.ContainsKey("unsubscribe") && data["unsubscribe"] == "true")
            {
                unsubscribe = true;
            }

            return unsubscribe || unsubscribed;
        }
    }
}
