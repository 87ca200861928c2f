/*
 * Receives Firebase push messages and passes each one, in a fixed order, to four interpreters that
 * each decide whether the payload concerns them. Dependencies are resolved from the MvvmCross
 * container in the constructor, so the container must be ready before Android creates this
 * service. One message can trigger several actions when its keys match several interpreters.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Firebase.Messaging;
using Driver.Core;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Services;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.GCM
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        private readonly ILogger _logger;
        private readonly List<IGCMMessageInterpreter> interpreters;

        public MyFirebaseMessagingService()
        {
            _logger = Mvx.Resolve<ILogger>();
            var associationManager = Mvx.Resolve<IAssociationManager>();
            var driverManager = Mvx.Resolve<IDriverManager>();
            var webServiceManager = Mvx.Resolve<IWebServiceManager>();
            var deviceModel = Mvx.Resolve<IDeviceModel>();
            var logbookDriverService = Mvx.Resolve<ILogbookDriverService>();
            var appCenterUtils = Mvx.Resolve<IAppCenterTrackUtils>();

            // Clearing app data runs first; the export, fetch and driver update then see the same
            // payload.
            interpreters = new List<IGCMMessageInterpreter>
                {
                    new GCMClearAppDataInterpreter(this, _logger, Mvx.Resolve<IAppCenterTrackUtils>()),
                    new GCMExportDbInterpreter(this),
                    new GCMFetchMessagesInterpreter(this, _logger, associationManager, deviceModel),
                    new GCMUpdateDriverInterpreter(_logger, driverManager, webServiceManager, logbookDriverService, appCenterUtils)
                };
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            _logger.LogMessage("GCM Message Arrived", LogLevel.Info, GetType().Name);

            foreach (var interpreter in interpreters)
            {
                // Interpreters run in sequence, and an exception from one stops the rest for that
                // message.
                interpreter.Interpret(message.Data);
            }
        }
    }
}
