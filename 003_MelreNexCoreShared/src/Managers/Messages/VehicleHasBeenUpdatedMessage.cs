/*
 * Tells subscribers that the vehicle changed. The constructor takes only the sender, so NewVehicle
 * stays null until the sender sets it.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The driver changed vehicle.
    /// </summary>
    public class VehicleHasBeenUpdatedMessage : MvxMessage
    {
        public VehicleHasBeenUpdatedMessage(object sender) : base(sender)
        {
        }

        public VehicleModel NewVehicle { get; set; }
    }
}
