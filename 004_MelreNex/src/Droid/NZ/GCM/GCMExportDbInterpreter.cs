/*
 * Turns a push request to export the local database into an ExportDBService start intent. The
 * three values are copied as extras under the same keys, but only when the payload carries action,
 * exportEmailTo and exportPassword. Otherwise nothing happens.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Driver.Core;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Services;

namespace MelreNex.Droid.NZ.GCM
{
    public class GCMExportDbInterpreter : IGCMMessageInterpreter
    {
        private readonly Android.Content.Context _context;

        public GCMExportDbInterpreter(Android.Content.Context context)
        {
            _context = context;
        }

        public void Interpret(IDictionary<string, string> data)
        {
            if (ShouldExportDb(data))
            {
                SendDatabase(data);
            }
        }

        private bool ShouldExportDb(IDictionary<string, string> data) => data.ContainsKey("action") && data.ContainsKey("exportEmailTo") && data.ContainsKey("exportPassword");

        private void SendDatabase(IDictionary<string, string> data)
        {
            // These lookups cannot throw, because ShouldExportDb has already confirmed each key.
            var emailTo = data["exportEmailTo"];
            var passwordToEncrypt = data["exportPassword"];
            var action = data["action"];
            
            var intent = new Intent(_context, typeof(ExportDBService));
            // SetPackage limits the intent to this app's own package.
            intent.SetPackage(_context.PackageName);
            intent.PutExtra("exportEmailTo", emailTo);
            intent.PutExtra("exportPassword", passwordToEncrypt);
            intent.PutExtra("action", action);

            _context.StartService(intent);
        }
    }
}
