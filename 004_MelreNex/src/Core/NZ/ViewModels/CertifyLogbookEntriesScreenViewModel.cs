using Cirrious.MvvmCross.ViewModels;

namespace MelreNex.Core.NZ.ViewModels
{
    /// <summary>
    /// Certifies the logbook entries of a day.
    /// </summary>
    public class CertifyLogbookEntriesScreenViewModel : MvxViewModel
    {
    }
}
