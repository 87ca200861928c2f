/*
 * Job service that runs the resolved sync push on a worker thread and reports the outcome back to
 * the scheduler.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.App.Job;
using Cirrious.CrossCore;
using MelreNex.Droid.NZ.Sync;

namespace MelreNex.Droid.NZ.JobScheduler
{
    [Service(Name = "com.garroto.driver.EventsPushJobService", Permission = "android.permission.BIND_JOB_SERVICE")]
    public class EventsPushJobService : Android.App.Job.JobService
    {
        async void Run(JobParameters @params)
        {
            var result = await Task.Run(() =>
            {
                try
                {
                    Mvx.Resolve<ISyncPush>().Push();
                    return true;
                }
                catch
                {
                    return false;
                }
            });

            // The second argument asks for a reschedule, so only a thrown exception retries the
            // job; a push that returns false still counts as finished.
            JobFinished(@params, !result);
        }

        public override bool OnStartJob(JobParameters @params)
        {
            Run(@params);
            // True keeps the job open until JobFinished is called.
            return true;
        }
        public override bool OnStopJob(JobParameters @params)
        {
            // False means a stopped job is not rescheduled.
            return false;
        }
    }
}
