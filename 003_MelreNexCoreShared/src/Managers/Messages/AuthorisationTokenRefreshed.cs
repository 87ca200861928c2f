/*
 * Carries the previous and the new device activation together, so a subscriber can compare them.
 * The constructor sets both, and the public setters let a receiver replace either one.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The device's authorisation was refreshed from the depot.
    /// </summary>
    public class AuthorisationTokenRefreshed : MvxMessage
    {
        public AuthorisationTokenRefreshed(object sender, DeviceActivationModel previousAuthorisation, DeviceActivationModel newAuthorisation) : base(sender)
        {
            PreviousAuthorisation = previousAuthorisation;
            NewAuthorisation = newAuthorisation;
        }

        public DeviceActivationModel PreviousAuthorisation { get; set; }

        public DeviceActivationModel NewAuthorisation { get; set; }
    }
}
