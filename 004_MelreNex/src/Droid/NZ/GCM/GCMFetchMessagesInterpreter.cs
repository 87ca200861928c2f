/*
 * Reacts to every push payload by asking MessagingSyncService to pull unreceived messages from the
 * depot. If the association manager reports messaging as Disabled, it only logs a warning. Unlike
 * the other interpreters, it does not look at the payload's keys before acting, so any message
 * triggers a fetch. After starting the service, it checks that the payload carried a
 * _sendTimestamp entry and logs an error when it does not.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Driver.Core;
using MelreNex.Droid.NZ.Services;
using MelreNex.Core.NZ.Managers.Interfaces;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Managers;

namespace MelreNex.Droid.NZ.GCM
{
    public class GCMFetchMessagesInterpreter : IGCMMessageInterpreter
    {
        private readonly Android.Content.Context _context;
        private readonly ILogger _logger;
        private readonly IAssociationManager _associationManager;
        private readonly IDeviceModel _deviceModel;

        public GCMFetchMessagesInterpreter(Android.Content.Context context, ILogger logger, IAssociationManager associationManager, IDeviceModel deviceModel)
        {
            _context = context;
            _logger = logger;
            _associationManager = associationManager;
            _deviceModel = deviceModel;
        }

        public void Interpret(IDictionary<string, string> data)
        {
            FetchMessagesFromDepot(data);
        }

        private void FetchMessagesFromDepot(IDictionary<string, string> data)
        {
            // Only the Disabled state blocks the fetch; every other availability value goes ahead.
            if (IsMessagingDisabled())
            {
                _logger.LogMessage("GCM New message notification received but Messaging module is not available!", LogLevel.Warn, GetType().Name);
                return;
            }

            var getUnreadMessagesIntent = new Intent(_context, typeof(MessagingSyncService));
            // The action is the enum member's ToString name, so renaming that member changes the
            // string the service receives.
            getUnreadMessagesIntent.SetAction(MessageAction.GetUnreceivedMessagesServiceIntent.ToString());
            getUnreadMessagesIntent.SetPackage(_context.ApplicationContext.PackageName);
            getUnreadMessagesIntent.PutExtra("GARROTODriver.ResetBackoff", true);
            _context.StartService(getUnreadMessagesIntent);

            _logger.LogMessage("GCM New Message notification received, fetching messages from DEPOT.", LogLevel.Info, GetType().Name);


            PushToSegmentDurationToGetMessage(data);
        }

        private bool IsMessagingDisabled() => _associationManager.MessagingAvailability == MessagingAvailability.Disabled;
    

        private void PushToSegmentDurationToGetMessage(IDictionary<string, string> data)
        {
            // A missing timestamp is logged at Error level, but the fetch already started still
            // runs.
            if (!data.ContainsKey("_sendTimestamp")) {
                _logger.LogMessage("GCM message did not contain key: _sendTimestamp", LogLevel.Error, GetType().Name);
                return;
            }
			
        }
    }
}
