using Cirrious.MvvmCross.ViewModels;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// The pop-up that changes the driver's current activity.
    /// </summary>
    public class LogbookStateChangePopupViewModel : MvxViewModel
    {
    }
}
