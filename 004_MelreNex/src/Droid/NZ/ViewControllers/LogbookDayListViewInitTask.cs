/*
 * Loads one day's logbook entries for a period off the UI thread and hands them to a list adapter.
 * DoInBackground asks the logbook manager for the 24 hours starting at the context date, and
 * OnPostExecute, which Android runs on the UI thread, passes the list to the adapter's
 * RefreshData.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Adapters;
using Object = Java.Lang.Object;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.ViewControllers
{

    public class LogbookDayListViewInitTask : AsyncTask
    {
        readonly LogbookDayListViewAdapter listAdapter;
        DateTime? dateContext;
        LogbookPeriod periodInContext;
        public LogbookDayListViewInitTask(LogbookDayListViewAdapter adapter, DateTime? dateContext, LogbookPeriod periodInContext)
        {
            listAdapter = adapter;
            this.dateContext = dateContext;
            this.periodInContext = periodInContext;
        }

        protected override Object DoInBackground(params Object[] @params)
        {
            var entriesList = new List<LogbookEntryWrapper>();

            // If either the date or the period is missing, the query is skipped and the adapter is
            // refreshed with an empty list.
            if (dateContext != null && periodInContext != null)
            {
                var startOfDay = (DateTime)dateContext;
                // The window is exactly 24 hours from the context value, so it matches a calendar
                // day only when that value is the start of a day.
                var endOfDay = ((DateTime)dateContext).AddHours(24);
                var entries = Mvx.Resolve<ILogbookManager>().GetLogbookEntriesByPeriodAndDateRange(periodInContext, startOfDay, endOfDay, true, true) as List<LogbookEntryWrapper>;
                entriesList.AddRange(entries);
            }

            return new AsyncTaskResponse<List<LogbookEntryWrapper>>(entriesList);
        }

        protected override void OnPostExecute(Object result)
        {
            var responseData = result as AsyncTaskResponse<List<LogbookEntryWrapper>>;
            listAdapter.RefreshData(responseData.Data);
        }
    }
}
