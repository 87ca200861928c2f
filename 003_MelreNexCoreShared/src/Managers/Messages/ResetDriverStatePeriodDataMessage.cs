using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The period was closed; the driver state drops its period data.
    /// </summary>
    public class ResetDriverStatePeriodDataMessage : MvxMessage
    {
        public ResetDriverStatePeriodDataMessage(object sender) : base(sender)
        {
        }
    }
}
