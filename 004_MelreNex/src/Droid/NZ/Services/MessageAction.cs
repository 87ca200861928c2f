/*
 * Names four message service intents: fetching all or unreceived remote messages, sending all
 * messages, and updating a message status, numbered 0 to 3.
 */
using Android.App;
using Android.Content;
using MelreNex.Core.Shared.Enums;
using Newtonsoft.Json;
using Android.Locations;
using MelreNex.Core.Shared.Managers;
using Cirrious.CrossCore;
using Java.Lang;

namespace MelreNex.Droid.NZ.Services
{
    public enum MessageAction
    {
        GetAllRemoteMessagesServiceIntent, GetUnreceivedMessagesServiceIntent, SendAllMessagesServiceIntent, UpdateMessageStatusServiceIntent
    }
}
