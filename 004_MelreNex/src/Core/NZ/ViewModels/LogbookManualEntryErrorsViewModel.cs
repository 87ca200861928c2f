using Cirrious.MvvmCross.ViewModels;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// Lists the errors that stopped a manual entry from being saved.
    /// </summary>
    public class LogbookManualEntryErrorsViewModel : MvxViewModel
    {
    }
}
