using System.Collections.Generic;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Fragging.Fragments;
using Driver.Core;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Droid.NZ.Fragments
{
    /// <summary>
    /// Fragment whose lifecycle is written to the log, and whose showing is tracked as a screen view.
    /// </summary>
    public class TrackedFragment : MvxFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Log("OnCreate");
        }

        public override void OnResume()
        {
            base.OnResume();
            Log("OnResume");
            IAppCenterUtils appCenterUtils;
            if (Mvx.TryResolve(out appCenterUtils))
                appCenterUtils.Track("Screen", new Dictionary<string, string> { { "name", GetType().Name } });
        }

        public override void OnPause()
        {
            base.OnPause();
            Log("OnPause");
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Log("OnDestroy");
        }

        void Log(string stage)
        {
            ILogger logger;
            if (Mvx.TryResolve(out logger))
                logger.LogMessage(GetType().Name + " - " + stage + ".", LogLevel.Debug, GetType().Name);
        }
    }

    /// <summary>
    /// A tracked fragment bound to a view model of the given type.
    /// </summary>
    public class TrackedFragment<TViewModel> : TrackedFragment where TViewModel : class
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
