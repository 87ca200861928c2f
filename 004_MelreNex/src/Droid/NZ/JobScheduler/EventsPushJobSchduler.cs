/*
 * Starts a push of logbook events to the depot. Below API 21 it syncs at once through the
 * broadcast receiver's helper; otherwise it hands the push to the job service through the
 * JobScheduler.
 */
using Android.App.Job;
using Android.Content;
using Android.OS;
using MelreNex.Droid.NZ.BroadcastReceivers;

namespace MelreNex.Droid.NZ.JobScheduler
{
    public static class EventsPushJobSchduler
    {
        /// <summary>
        /// A fixed ID means scheduling again replaces a job that is still pending instead of
        /// queuing a second one.
        /// </summary>
        private const int JobID = 112;

        public static void RunJob(Context context)
        {
            if ((int)Build.VERSION.SdkInt < 21)
            {
                LogbookSyncBroadcastReceiver.SyncToDepot(context, "syncOptionParamPush");
                return;
            }

            var javaClass = Java.Lang.Class.FromType(typeof(EventsPushJobService));
            var componentName = new ComponentName(context, javaClass);
            // Deadline of 5 * 60 * 1000 ms, so the job runs within five minutes even if other
            // conditions wait.
            var builder = new JobInfo.Builder(JobID, componentName)
                .SetOverrideDeadline(5 * 60 * 1000)
                .SetRequiredNetworkType(NetworkType.NotRoaming);
            var jobInfo = builder.Build();
            var jobService = (Android.App.Job.JobScheduler)context.GetSystemService(Context.JobSchedulerService);
            jobService.Schedule(jobInfo);
        }
    }
}
