using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The vehicle's odometer reading was fetched; Result is null when none was found.
    /// </summary>
    public class AutoPopulateDistanceReadingTaskCompleteMessage : MvxMessage
    {
        public AutoPopulateDistanceReadingTaskCompleteMessage(object sender) : base(sender)
        {
        }

        public VehicleModel Result { get; set; }
    }
}
