/*
 * Draws one timeline row per day: a date header, a TimelineRuler built from the day's status,
 * marker and violation lists, and a separator marking where the current period begins. On every
 * bind it reads the current period's start date from ILogbookEntryManager and compares each row's
 * date with it. Days before the start get a muted colour and a "(Previous Period)" suffix. The day
 * just before the start also shows the separator.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Utils.Interfaces;
using MelreNex.Core.Shared.ViewModels.Model;
using MelreNex.Droid.NZ.Controls;
using Java.IO;
using Resource = MelreNex.Core.Resource;

namespace MelreNex.Droid.NZ.Adapters
{
	public class PeriodTimelineListAdapter : MvxAdapter
	{
		/// <summary>
		/// Context used to inflate rows, read colours and build each TimelineRuler.
		/// </summary>
		private readonly Context _context;
		private readonly ILogbookEntryManager _logbookEntryManager;
		private readonly ICommonFunctions _commonFunctions;

		public PeriodTimelineListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
			: base(context, bindingContext)
		{
			this._context = context;
			this._logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();
			this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// If the current period has no start date, DateTime's default value is used instead.
			var periodStartDateTime = this._logbookEntryManager.CurrentPeriod.StartDate.GetValueOrDefault();
			var item = (PeriodTimelinesListItem)GetRawItem(position);
			var timelineDateTime = item.TimelineDateTime;
			var isCertified = item.IsCertified;
			var statusList = item.StatusList;
			var markersList = item.MarkersList;
			var violationsList = item.ViolationsList;
			ViewHolder viewHolder = null;

			if (convertView == null)
			{
				viewHolder = new ViewHolder();

				convertView = LayoutInflater.From(this._context).Inflate(Resource.Layout.period_timeline_timeline_view, parent, false);

				viewHolder.PeriodSeparator = convertView.FindViewById<View>(Resource.Id.period_separator);
				viewHolder.TimelineRulerContainer = convertView.FindViewById<ViewGroup>(Resource.Id.timeline);
				viewHolder.DateText = convertView.FindViewById<TextView>(Resource.Id.date);

				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = (ViewHolder)convertView.Tag;
			}

			viewHolder.ListPosition = position;
			viewHolder.DateText.Text = timelineDateTime.ToString("MM/dd/yyyy, dddd");
			// The active colour is set on every bind because the previous-period branch below may
			// have changed a recycled row's colour.
			viewHolder.DateText.SetTextColor(this._context.Resources.GetColor(Resource.Color.garroto_active_day_date_color));

			// The holder's certified views are looked up nowhere in this class, so this call
			// relies on the null checks in ToggleCertifiedRollingDaysDisplay.
			ToggleCertifiedRollingDaysDisplay(isCertified, viewHolder.CertifiedImageView, viewHolder.CertifiedText);

			// The old ruler is removed so a recycled row does not stack a second ruler under the
			// first.
			viewHolder.TimelineRulerContainer.RemoveAllViews();
			var timelineRuler = new TimelineRuler(this._context, true)
			{
				StatusList = statusList,
				MarkerList = markersList,
				ViolationMarkerList = violationsList
			};

			viewHolder.TimelineRulerContainer.AddView(timelineRuler);

			// Hidden by default and shown only on the day before the period start.
			viewHolder.PeriodSeparator.Visibility = ViewStates.Gone;
			// With the period starting on day 10, day 9 gets the muted colour and suffix, and it
			// is also the separator day; day 8 gets only the suffix.
			if (this._commonFunctions.CompareDatePartOnly(timelineDateTime, periodStartDateTime) < 0)
			{
				viewHolder.DateText.SetTextColor(this._context.Resources.GetColor(Resource.Color.garroto_label_text_date));
				viewHolder.DateText.Text += " (Previous Period)";
			}
			if (this._commonFunctions.CompareDatePartOnly(timelineDateTime, periodStartDateTime.AddDays(-1)) == 0)
			{
				viewHolder.PeriodSeparator.Visibility = ViewStates.Visible;
			}

			return convertView;
		}

		/// <summary>
		/// Invisible rather than Gone keeps the certified views' space in the layout, so rows line
		/// up whether certified or not; a null view is skipped.
		/// </summary>
		public void ToggleCertifiedRollingDaysDisplay(bool certified, ImageView certifiedImageView, TextView certifiedTextView)
		{
			if (certifiedImageView != null)
			{
				certifiedImageView.Visibility = certified ? ViewStates.Visible : ViewStates.Invisible;
			}
			if (certifiedTextView != null)
			{
				certifiedTextView.Visibility = certified ? ViewStates.Visible : ViewStates.Invisible;
			}
		}

		/// <summary>
		/// Gets the Date value based on position item
		/// </summary>
		public string GetDateForItem(int position)
		{
			// The date is formatted with Main.DATE_FORMAT, and anything from the first ";" onward
			// is dropped, so "x;y" becomes "x".
			var viewid = ((PeriodTimelinesListItem)GetRawItem(position)).TimelineDateTime.ToString(Main.DATE_FORMAT);
			if (!string.IsNullOrEmpty(viewid) && viewid.Contains(";"))
			{
				viewid = viewid.Substring(0, viewid.IndexOf(";", StringComparison.Ordinal));
			}

			return viewid;
		}

		/// <summary>
		/// Cached row views kept in View.Tag; CertifiedText and CertifiedImageView are never
		/// assigned in this class.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
			public int ListPosition { get; set; }
			public View PeriodSeparator { get; set; }
			public ViewGroup TimelineRulerContainer { get; set; }
			public TextView DateText { get; set; }
			public TextView CertifiedText { get; set; }
			public ImageView CertifiedImageView { get; set; }
		}
	}
}
