/*
 * Exposes the current logbook event type for binding. It also exposes a command that navigates to
 * the state-change popup view model, passing the chosen event type in PopupParameters.
 */
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.ViewModels;

namespace MelreNex.Core.NZ.ViewModels
{
    public class LogbookCurrentStateViewModel : MvxViewModel
    {
        private LogbookEventType _currentEventType;
        private MvxCommand<LogbookEventType> _command;

        public LogbookEventType CurrentLogbookEventType
        {
            get { return _currentEventType; }
            set
            {
                _currentEventType = value;
                RaisePropertyChanged(() => CurrentLogbookEventType);
            }
        }

        public IMvxCommand OpenPopupCommand
        {
            get
            {
                // The command is built on first read and reused afterwards, so every binding
                // shares one instance.
                _command = _command ?? new TrackedCommand<LogbookEventType>(DoShowStateDialog, "OpenPopupCommand", null);
                return _command;
            }
        }

        private void DoShowStateDialog(LogbookEventType obj)
        {
            ShowViewModel<LogbookStateChangePopupViewModel>(new PopupParameters { EventType = obj });
        }
    }
}
