/*
 * Export writes the database into a memory stream, encrypts the bytes with the password when
 * asked, sends them through the web service manager and logs the outcome. DoInBackground runs it
 * on the AsyncTask worker thread and drops its success flag, which only a direct call to Export
 * returns.
 */
using System.IO;
using Android.OS;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.NZ.Util;

namespace MelreNex.Droid.NZ.ViewControllers
{
    /// <summary>
    /// Sends a copy of the app's database to the depot (exportdb) for emailTo, encrypted with the
    /// password when encrypt is set.
    /// </summary>
    public class ExportDBTask : AsyncTask
    {
        private readonly string _emailTo;
        private readonly string _password;
        private readonly bool _encrypt;

        public ExportDBTask(string emailTo, string password, bool encrypt)
        {
            _emailTo = emailTo;
            _password = password;
            _encrypt = encrypt;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            Export();
            return null;
        }

        public bool Export()
        {
            var database = new MemoryStream();
            GARROTODriverDatabaseExporter.ExportDB(database);
            var content = database.ToArray();
            if (_encrypt)
                content = EncryptionUtil.Encrypt(content, _password);

            var result = Mvx.Resolve<IWebServiceManager>().ExportDatabase(_emailTo, content);
            // The log shows "sent" on success, otherwise the name of the service's result status.
            Mvx.Resolve<ILogger>().LogMessage($"Database export to {_emailTo}: {(result.Success ? "sent" : result.WebServiceResultStatus.ToString())}", LogLevel.Info, "GARROTODriver.ExportDBTask");
            return result.Success;
        }
    }
}
