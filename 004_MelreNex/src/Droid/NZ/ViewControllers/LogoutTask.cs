/*
 * Decides in the background which logout screen to open, then opens it on the UI thread.
 * DoInBackground makes sure the driver state has a current period, looking up the active one if
 * needed, and checks the last valid entry of that period's work day. That check picks either a
 * finish-work prompt or a plain confirmation. OnPostExecute cancels all notifications, then starts
 * LogoutScreenActivity with the logout request code, or shows a toast on error.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Widget;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Core.Shared.Insights;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using Object = Java.Lang.Object;
using Driver.Core;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.ViewControllers
{

    public class LogoutTask : AsyncTask
    {
        /// <summary>
        /// Outcome of the background check, carried to the UI thread inside an AsyncTaskResponse.
        /// </summary>
        enum LogoutResponseType
        {
            FINISHWORK,
            CONFIRM,
            ERROR
        }
        readonly MainActivity _context;
        public LogoutTask(MainActivity context)
        {
            _context = context;
        }

        protected override Object DoInBackground(params Object[] @params)
        {
            try
            {
                if (Main.Current.DriverState.CurrentPeriod == null)
                {
                    // The lookup is keyed by the current driver's DepotId. The period it finds is
                    // stored in the shared driver state, so later code sees it too.
                    Main.Current.DriverState.CurrentPeriod = Mvx.Resolve<ILogbookManager>().GetActiveLogbookPeriodByDriverId(Mvx.Resolve<IDriverManager>().CurrentDriver.DepotId.Value) as LogbookPeriod;
                }

                if (Main.Current.DriverState.CurrentPeriod != null)
                {
                    var entriesList = Mvx.Resolve<ILogbookManager>().GetWorkDayLogbookEntries(Main.Current.DriverState.CurrentPeriod);
                    var lastEntry = Mvx.Resolve<ILogbookManager>().GetLastValidLogbookEntry(entriesList, true);


                    // Finishing work is required only when the last valid entry exists and is not
                    // FINISH_WORK. An empty log, or no period at all, goes to CONFIRM.
                    if (lastEntry != null && lastEntry.EventType != Core.Shared.Enums.LogbookEventType.FINISH_WORK)
                    {
                        return new AsyncTaskResponse<LogoutResponseType>(LogoutResponseType.FINISHWORK);
                    }


                    return new AsyncTaskResponse<LogoutResponseType>(LogoutResponseType.CONFIRM);

                }

                return new AsyncTaskResponse<LogoutResponseType>(LogoutResponseType.CONFIRM);
            }
            catch (Exception ex)
            {
                // Any failure is reported and logged, and the ERROR result leads to a toast
                // instead of a logout screen.
                var logger = Mvx.Resolve<ILogger>();
                IAppCenterUtils _appCenterUtils = Mvx.Resolve<IAppCenterUtils>();
                Dictionary<string, string> errorInfo = new Dictionary<string, string>
                {
                    { "stacktrace",  ex.StackTrace }
                };

                _appCenterUtils.Report<Exception>($"Error while executing LogoutTask:: {ex.Message}", errorInfo, ReportSeverity.Warning);

                logger.LogMessage($"Error while executing LogoutTask: {ex.Message}", LogLevel.ERROR, "LogoutTask");

                return new AsyncTaskResponse<LogoutResponseType>(LogoutResponseType.ERROR);
            }

        }

        protected override void OnPostExecute(Object result)
        {
            // Notifications are cancelled for every outcome, including ERROR, before the switch
            // runs.
            Main.CancelAllNotifications(_context);
            Intent intent;
            switch ((result as AsyncTaskResponse<LogoutResponseType>).Data)
            {
                case LogoutResponseType.FINISHWORK:

                    intent = new Intent(_context, typeof(LogoutScreenActivity));
                    // Only the FINISHWORK case sets this extra; the CONFIRM case starts the same
                    // activity without it.
                    intent.PutExtra("confirm_finishwork", true);
                    // The RequestCode value is converted to a 16-bit integer and used as the
                    // request code, so the result comes back to MainActivity's OnActivityResult
                    // under that code.
                    _context.StartActivityForResult(intent, Convert.ToInt16(Core.Shared.Enums.RequestCode.Logout));
                    break;
                case LogoutResponseType.CONFIRM:
                    intent = new Intent(_context, typeof(LogoutScreenActivity));
                    _context.StartActivityForResult(intent, Convert.ToInt16(Core.Shared.Enums.RequestCode.Logout));
					break;
                case LogoutResponseType.ERROR:
                    Toast.MakeText(_context, "Error encountered on logout.", ToastLength.Long).Show();
					break;
                default:
                    break;
            }

        }
    }
}
