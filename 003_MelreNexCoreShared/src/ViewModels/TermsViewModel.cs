using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Core.Shared;

namespace MelreNex.Core.Shared.ViewModels
{
    /// <summary>
    /// The terms page. Agreeing stores the acceptance in the app settings, after which the agree
    /// button is no longer offered.
    /// </summary>
    public class TermsViewModel : MvxViewModel
    {
        private bool _driverAgreedOnTerms;

        public string TermsFileName
        {
            get { return "terms.html"; }
        }

        public bool ShouldPromptForAgreeingTerms
        {
            get { return !AppSettings.TermsHadBeenAccepted; }
        }

        public bool DriverAgreedOnTerms
        {
            get { return _driverAgreedOnTerms; }
            set { _driverAgreedOnTerms = value; RaisePropertyChanged(() => DriverAgreedOnTerms); }
        }

        public ICommand AgreeOnTermsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    AppSettings.TermsHadBeenAccepted = true;
                    RaisePropertyChanged(() => ShouldPromptForAgreeingTerms);
                    DriverAgreedOnTerms = true;
                });
            }
        }

        public void Destroy()
        {
        }
    }
}
