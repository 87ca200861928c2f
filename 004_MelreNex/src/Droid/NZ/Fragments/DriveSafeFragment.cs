/*
 * Shows a web page, starting from the DriveSafeLogin string resource, in a WebView with JavaScript
 * on, and keeps link navigation inside that WebView. The fragment saves the WebView state into the
 * instance bundle and restores it on recreation instead of reloading, and it stops any load when
 * the fragment stops. The nested client opens a wait dialog when a page starts and removes it by
 * fragment tag when the page finishes, so both callbacks rely on the same tag and on the
 * activity's FragmentManager.
 */
using System;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Webkit;
using MelreNex.Core.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Dialogs;
using Cirrious.MvvmCross.Droid.Views;

namespace MelreNex.Droid.NZ.Fragments
{
    public class DriveSafeFragment : TrackedFragment
	{
		private WebView webview;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.fragment_drivesafe, container, false);
			view.FindViewById<FrameLayout>(Resource.DriveSafeScreen.layout); 
			webview = (WebView)view.FindViewById(Resource.DriveSafeScreen.webview);
			webview.VerticalScrollBarEnabled = true;
            webview.HorizontalScrollBarEnabled = false;
			webview.LongClickable = true;
			webview.LongClick += (sender, args) => { };
			webview.Settings.JavaScriptEnabled = true;
			// The client gets the hosting Activity because the dialog is shown, and later removed,
			// through that activity's FragmentManager and resources.
			webview.SetWebViewClient (new ThisWebViewClient (webview, Activity));

			// A saved bundle brings back the WebView's history and current page, so the start URL
			// loads only on a fresh creation.
			if(savedInstanceState != null)
			{
				webview.RestoreState (savedInstanceState);
			}
			else
			{
				webview.LoadUrl (Resources.GetString (Resource.String.DriveSafeLogin));
			}
			return view;
		}

		public override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			// Writes the WebView state into the same bundle that OnCreateView reads back.
			webview.SaveState (outState);
		}

		public override void OnStop ()
		{
			base.OnStop();
			webview.StopLoading();
		}

		public class ThisWebViewClient : WebViewClient
		{
			WebView view;
			Android.App.Activity activity;
			WaitProgressDialog waitProgressDialog;

			public ThisWebViewClient (WebView view, Android.App.Activity activity)
			{
				this.view = view;
				this.activity = activity;
			}

			public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
			{
				base.OnPageStarted (view, url, favicon);
                // A page start shows a dialog under this tag unless one is already showing. The tag
                // must match the lookup in OnPageFinished.
				if (waitProgressDialog != null)
					return;
                waitProgressDialog = new WaitProgressDialog(activity.Resources.GetString(Resource.String.information_loading));
                waitProgressDialog.Show(activity.FragmentManager, "waitProgressDialog");
			}

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				// Loading the URL here and returning true keeps every link inside this WebView
				// instead of handing it to another app.
				view.LoadUrl (url);
				return true;
			}

			public override void OnPageFinished(WebView view, string url)
			{
				base.OnPageFinished (view, url);
				// The field is cleared first, so the next page start can open a new dialog even if
				// none is found under the tag.
				waitProgressDialog = null;
				var progressDialog = activity.FragmentManager.FindFragmentByTag("waitProgressDialog");
				if(progressDialog != null)
				{
					var ft = activity.FragmentManager.BeginTransaction();
					ft.Remove(progressDialog);
					// CommitAllowingStateLoss lets the removal go through even after the activity
					// has saved its state.
					ft.CommitAllowingStateLoss();
				}
			}
		}

	}
}
