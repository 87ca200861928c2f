using Cirrious.MvvmCross.Plugins.Messenger;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Core.Shared.Managers.Messages
{
    /// <summary>
    /// The driver's state changed; IsStateRefresh is set when a state change task finished.
    /// </summary>
    public class StateHasBeenUpdatedMessage : MvxMessage
    {
        public StateHasBeenUpdatedMessage(object sender, LogbookEventType currentStatus, bool isStateRefresh = false) : base(sender)
        {
            CurrentStatus = currentStatus;
            IsStateRefresh = isStateRefresh;
        }

        public LogbookEventType CurrentStatus { get; set; }

        public bool IsStateRefresh { get; set; }
    }
}
