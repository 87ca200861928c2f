using Android.Content;
using Android.OS;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Droid.NZ.Services;

namespace MelreNex.Droid.NZ.ViewControllers
{
    /// <summary>
    /// The messages screen's pull to refresh: asks the messaging sync service for every message
    /// of the history days (the list refreshes when it reports), then ends the refresh.
    /// </summary>
    public class GetMessagesTask : AsyncTask
    {
        private readonly MessagingMainScreenFragment _fragment;

        public GetMessagesTask(MessagingMainScreenFragment fragment)
        {
            _fragment = fragment;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            var context = _fragment.Activity;
            if (context != null)
            {
                var intent = new Intent(context, typeof(MessagingSyncService));
                intent.SetAction(MessageAction.GetAllRemoteMessagesServiceIntent.ToString());
                intent.SetPackage(context.PackageName);
                context.StartService(intent);
            }
            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            _fragment.PullRefreshFinished();
        }
    }
}
