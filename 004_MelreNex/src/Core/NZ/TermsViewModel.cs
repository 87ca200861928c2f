using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared;

namespace MelreNex.Core.NZ
{
    /// <summary>
    /// The terms page; the driver is asked to agree until the terms have been accepted once on the
    /// device.
    /// </summary>
    public class TermsViewModel : MvxViewModel
    {
        private bool _driverAgreedOnTerms;
        private MvxCommand _agreeOnTermsCommand;

        public string TermsFileName => "terms.html";

        public bool ShouldPromptForAgreeingTerms => !AppSettings.TermsHadBeenAccepted;

        public bool DriverAgreedOnTerms
        {
            get { return _driverAgreedOnTerms; }
            set { _driverAgreedOnTerms = value; RaisePropertyChanged(() => DriverAgreedOnTerms); }
        }

        public IMvxCommand AgreeOnTermsCommand => _agreeOnTermsCommand ?? (_agreeOnTermsCommand = new MvxCommand(() =>
        {
            AppSettings.TermsHadBeenAccepted = true;
            RaisePropertyChanged(() => ShouldPromptForAgreeingTerms);
            DriverAgreedOnTerms = true;
        }));

        public void Destroy()
        {
        }
    }
}
