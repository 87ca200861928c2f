using Android.App;
using Android.Content;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Interfaces;
using MelreNex.Core.Shared.Interfaces.Handlers;
using MelreNex.Core.Shared.Models.Web;
using Newtonsoft.Json;
using MelreNex.Droid.NZ.Services.MessageHandlers;
using Android.Locations;
using MelreNex.Core.Shared.Constants;
using MelreNex.Core.Shared.Interfaces.Services;
using MelreNex.Core.Shared.Interfaces.Services.Location;
using MelreNex.Core.Shared.Managers;
using Cirrious.CrossCore;
using Driver.Core.Models;
using Driver.Core.Services.Platform;
using Java.Lang;

namespace MelreNex.Droid.NZ.Services
{
    /// <summary>
    /// Names the message task a service request should perform.
    /// </summary>
    public enum MessageAction
    {
        GetAllRemoteMessagesServiceIntent, GetUnreceivedMessagesServiceIntent, SendAllMessagesServiceIntent, UpdateMessageStatusServiceIntent
    }
}
