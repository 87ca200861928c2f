/*
 * Shows the terms in a bindable WebView and lets the driver agree to them, with the behaviour
 * driven by a TermsViewModel through MvvmCross bindings. The view model is built and the binding
 * context set in OnCreate, so BindMvxModels in OnCreateView can bind to them; OnDestroy calls the
 * view model's Destroy. When the bound agreement flag turns true, the fragment pops the back
 * stack.
 */
using Android.OS;
using Android.Views;
using Android.Webkit;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.NZ;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Widget;
using MelreNex.Core.Shared.ViewModels;
using Driver.Core;

namespace MelreNex.Droid.NZ.Fragments
{
    public class TermsFragment : TrackedFragment<TermsViewModel>
	{
		private BindableWebView _webview;
		private Button _agreeButton;

		private bool _driverAgreedOnTerms;
		public bool DriverAgreedOnTerms
		{
			get { return _driverAgreedOnTerms; }
			set
			{
				// The value is stored first. Only true triggers the back stack pop, so a false
				// from the view model leaves navigation alone.
				_driverAgreedOnTerms = value; 
				if (_driverAgreedOnTerms)
				{
					FragmentManager.PopBackStack(null, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
				}
			}
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			this.ViewModel = Mvx.IocConstruct<TermsViewModel>();
			this.EnsureBindingContextIsSet(savedInstanceState);
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var ignore = inflater.Inflate(Resource.Layout.terms_screen, container, false);

            _webview = ignore.FindViewById<BindableWebView>(Resource.TermsScreen.wvPrivacyAndTerms);
            _webview.VerticalScrollBarEnabled = true;
            _webview.HorizontalScrollBarEnabled = false;
            
            _webview.Settings.JavaScriptEnabled = true;

            _agreeButton = ignore.FindViewById<Button>(Resource.TermsScreen.agreeButton);

            BindMvxModels ();

			return ignore;
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			if (this.ViewModel != null)
			{
				this.ViewModel.Destroy();
			}
		}

		void BindMvxModels ()
		{
			var set = this.CreateBindingSet<TermsFragment, TermsViewModel>();
			set.Bind(this).For(v => v.DriverAgreedOnTerms).To(vm => vm.DriverAgreedOnTerms);
			set.Bind(_webview).For(v => v.AssestsUrl).To(vm => vm.TermsFileName);
			// The AndroidVisibility converter turns the view model's bool into a view visibility
			// for the agree button.
			set.Bind(_agreeButton).For(v => v.Visibility).To(vm => vm.ShouldPromptForAgreeingTerms).WithConversion("AndroidVisibility");
			set.Bind(_agreeButton).For("Click").To(vm => vm.AgreeOnTermsCommand);
			// Apply activates the bindings and must come after every Bind call.
			set.Apply();
		}
	}
}
