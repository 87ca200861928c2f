using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// A new work day started.
    /// </summary>
    public class NewWorkDayMessage : MvxMessage
    {
        public NewWorkDayMessage(object sender) : base(sender)
        {
        }
    }
}
