/*
 * Shows the logbook help page, from the LogbookHelpURL string resource, in a WebView with
 * JavaScript on and keeps every link inside that WebView. The nested client shows a wait dialog
 * under the tag waitProgressDialog when a page starts, unless its field already holds one. On page
 * finish it clears the field and removes the tagged dialog through the activity's FragmentManager.
 * The URL is loaded on every view creation, since no WebView state is saved.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Content;
using Android.Webkit;

namespace MelreNex.Droid.NZ.Fragments
{
	public class LogbookHelpFragment : TrackedFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.terms_screen, container, false);

            var webview = (WebView)view.FindViewById(Resource.TermsScreen.wvPrivacyAndTerms);
			webview.VerticalScrollBarEnabled = true;
            webview.HorizontalScrollBarEnabled = false;
			webview.LongClickable = true;
			webview.LongClick += (sender, args) => { };
			webview.Settings.JavaScriptEnabled = true;
			webview.SetWebViewClient (new ThisWebViewClient (webview, Activity));
           
            webview.LoadUrl (Resources.GetString (Resource.String.LogbookHelpURL));
			return view;
		}

        public class ThisWebViewClient : WebViewClient
		{
            WebView view;
			Android.App.Activity activity;
			Dialogs.WaitProgressDialog waitProgressDialog;

            public ThisWebViewClient (WebView view, Android.App.Activity activity)
			{
				this.view = view;
				this.activity = activity;
			}

            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
			{
				base.OnPageStarted (view, url, favicon);
				// A non-null field means a dialog from an earlier start is still up, so further
				// starts before a finish do not stack dialogs.
				if (waitProgressDialog != null)
					return;
                waitProgressDialog = new Dialogs.WaitProgressDialog(activity.Resources.GetString(Resource.String.information_loading));
				waitProgressDialog.Show (activity.FragmentManager, "waitProgressDialog");
			}
            
            public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				view.LoadUrl (url);
				return true;
			}

            public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished (view, url);
				waitProgressDialog = null;
				var progressDialog = activity.FragmentManager.FindFragmentByTag("waitProgressDialog");
				if (progressDialog != null)
				{
					var ft = activity.FragmentManager.BeginTransaction();
					ft.Remove(progressDialog);
					// CommitAllowingStateLoss lets the removal go through even if the activity has
					// already saved its state.
					ft.CommitAllowingStateLoss();
				}
			}
		}

	}
}
