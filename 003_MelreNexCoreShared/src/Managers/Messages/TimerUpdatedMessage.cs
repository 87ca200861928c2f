using System;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The clock ticked; counters are worked out at CurrentDateTime.
    /// </summary>
    public class TimerUpdatedMessage : MvxMessage
    {
        public TimerUpdatedMessage(object sender, DateTime? currentDateTime = null) : base(sender)
        {
            CurrentDateTime = currentDateTime;
        }

        public DateTime? CurrentDateTime { get; set; }
    }
}
