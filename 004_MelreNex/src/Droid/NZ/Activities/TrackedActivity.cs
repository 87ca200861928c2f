/*
 * Base activities that log each lifecycle stage and report a screen view on every resume. Tracking
 * resolves the logger and the tracking service from the Mvx container on each call, and skips the
 * work when neither is registered.
 */
using System.Collections.Generic;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Driver.Core;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// Activity whose lifecycle is written to the log, and whose showing is tracked as a screen view.
    /// </summary>
    public class TrackedActivity : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Tracking.Log(this, "OnCreate");
        }

        protected override void OnResume()
        {
            base.OnResume();
            Tracking.Log(this, "OnResume");
            // Sent on each resume, not on create, so coming back to an activity counts as another
            // screen view.
            Tracking.TrackScreen(this);
        }

        protected override void OnPause()
        {
            base.OnPause();
            Tracking.Log(this, "OnPause");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Tracking.Log(this, "OnDestroy");
        }
    }

    /// <summary>
    /// A tracked activity bound to a view model of the given type, made on create.
    /// </summary>
    public class TrackedActivity<TViewModel> : TrackedActivity where TViewModel : class
    {
        public new TViewModel ViewModel
        {
            // An explicit cast: a view model of another type throws InvalidCastException, while
            // null passes through.
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    static class Tracking
    {
        public static void Log(object screen, string stage)
        {
            ILogger logger;
            // The message joins the runtime type name and the stage, e.g. "X - OnPause.", and uses
            // the type name as its tag.
            if (Mvx.TryResolve(out logger))
                logger.LogMessage(screen.GetType().Name + " - " + stage + ".", LogLevel.Debug, screen.GetType().Name);
        }

        public static void TrackScreen(object screen)
        {
            IAppCenterUtils appCenterUtils;
            if (Mvx.TryResolve(out appCenterUtils))
                appCenterUtils.Track("Screen", new Dictionary<string, string> { { "name", screen.GetType().Name } });
        }
    }
}
