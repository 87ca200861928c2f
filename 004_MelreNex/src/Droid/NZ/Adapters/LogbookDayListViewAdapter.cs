/*
 * Shows one day's logbook entries as list rows, each with times, event type, odometer range,
 * location, vehicle registration, a status icon and any notes. RefreshData replaces the entries
 * and loads the local notes for every entry through the note manager. It also records whether the
 * day counts as certified, then asks the list to redraw. GetView reuses row views through a
 * ViewHolder kept in the view's Tag and fills them from the entry at that position. The edit-notes
 * button calls the owning fragment's EditNotes with the entry ID, and is hidden whenever the day
 * is certified.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using MelreNex.Core.Shared.Models;
using Android.Support.V4.App;
using Android.Text;
using MelreNex.Core.Shared.Utils;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Droid.NZ.Adapters
{
    public class LogbookDayListViewAdapter : BaseAdapter<LogbookEntryWrapper>
    {
        /// <summary>
        /// Caches a row's child views so FindViewById runs only when the row is first inflated.
        /// ListPosition is rewritten on every bind, so the click handler, which is attached once,
        /// resolves to whichever entry the recycled row now shows.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public int ListPosition { get; set; }
            public RelativeLayout DetailLayout { get; set; }
            public Button EditNotesButton { get; set; }
            public TextView OdometerText { get; set; }
            public TextView LocationText { get; set; }
            public TextView EntryTypeText { get; set; }
            public TextView EntryTimeText { get; set; }
            public ImageView StatusImageView { get; set; }
            public TextView NoteText { get; set; }
            public TextView RegoText { get; set; }
        }

        private LogbookMainScreenFragment context;
        /// <summary>
        /// True when the caller passed certified or when any loaded entry is an HoursRollover. It
        /// applies to every row at once, hiding all edit-notes buttons.
        /// </summary>
        private bool _certified;
        private IAppConfigurationManager _appConfigurationManager;
        private ICommonFunctions _commonFunctions;

        private List<LogbookEntryWrapper> entries = new List<LogbookEntryWrapper>();
        /// <summary>
        /// Flat list of notes for all loaded entries; GetView picks out one row's notes by matching
        /// LogId to the entry ID.
        /// </summary>
        private List<LogbookNote> elogNotes = new List<LogbookNote>();

        public LogbookDayListViewAdapter(LogbookMainScreenFragment context)
        {
            this.context = context;

            this._appConfigurationManager = Mvx.Resolve<IAppConfigurationManager>();
            this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
        }

        /// <summary>
        /// Both lists are cleared before refilling, so a null or empty newData leaves the list
        /// empty and _certified equal to the passed flag. The note manager is resolved once per
        /// entry, and notes for every entry are loaded before NotifyDataSetChanged triggers the
        /// redraw.
        /// </summary>
        public void RefreshData(List<LogbookEntryWrapper> newData, bool certified = false)
        {
            _certified = certified;

            this.entries.Clear();
            this.elogNotes.Clear();

            if (newData != null && newData.Count > 0)
            {
                this.entries.AddRange(newData);
                foreach (LogbookEntryWrapper entry in newData)
                {
                    if (entry.EventType == LogbookEventType.HoursRollover)
                    {
                        //Stop back filling of date if final record of the day is a rollover event type - end of day has been certified
                        _certified = true;
                    }

                    this.elogNotes.AddRange(Mvx.Resolve<ILogbookNoteManager>().GetAllLocalLogbookNotesByEntryId(entry.ID) as List<LogbookNote>);
                }
            }

            NotifyDataSetChanged();
        }


        public override int Count
        {
            get { return entries.Count; }
        }

        public override LogbookEntryWrapper this[int position]
        {
            get { return entries[position]; }
        }

        /// <summary>
        /// The row index is used as the ID, so an ID follows the position and not the entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// No row is enabled as a list item, so tapping the row itself does nothing; the edit-notes
        /// button inside still takes its own clicks.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return false;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = entries[position];
            ViewHolder viewHolder = null;

            if (convertView == null)
            {
                viewHolder = new ViewHolder();

                convertView = context.Activity.LayoutInflater.Inflate(Resource.Layout.logbook_day_list_item, parent, false);

                viewHolder.DetailLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.layout_detail);

                viewHolder.EntryTypeText = convertView.FindViewById<TextView>(Resource.Id.text_event_type);
                viewHolder.EntryTimeText = convertView.FindViewById<TextView>(Resource.Id.text_from_to_time);

                viewHolder.RegoText = convertView.FindViewById<TextView>(Resource.Id.text_odo_rego);
                viewHolder.OdometerText = convertView.FindViewById<TextView>(Resource.Id.text_odo);
                viewHolder.LocationText = convertView.FindViewById<TextView>(Resource.Id.text_location);

                viewHolder.StatusImageView = convertView.FindViewById<ImageView>(Resource.Id.image_verified_status);

                viewHolder.NoteText = convertView.FindViewById<TextView>(Resource.Id.text_notes);
                viewHolder.EditNotesButton = convertView.FindViewById<Button>(Resource.Id.button_edit_notes);
                viewHolder.EditNotesButton.TextFormatted = Html.FromHtml(Main.Current.LogbookRulesStrategy.LogbookLabels.GetUnderlineNotesText());

                viewHolder.EditNotesButton.Enabled = true;  //reset state
                // The handler is subscribed only when the row is inflated, so a recycled row never
                // gains a second handler. It reads ListPosition at click time instead of capturing
                // position.
                viewHolder.EditNotesButton.Click += (sender, e) =>
                {
                    var model = entries[viewHolder.ListPosition];
                    this.context.EditNotes(model.ID);
                };

                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (ViewHolder)convertView.Tag;
            }

            //choose state based on certification status
            if (viewHolder.EditNotesButton != null)
            {
                // Enabled and visible are restored first because a recycled row may have been
                // hidden during an earlier certified bind.
                viewHolder.EditNotesButton.Enabled = true;
                viewHolder.EditNotesButton.Visibility = ViewStates.Visible;

                if (_certified)
                {
                    viewHolder.EditNotesButton.Enabled = false;
                    viewHolder.EditNotesButton.Visibility = ViewStates.Gone;
                }
            }

            viewHolder.ListPosition = position;

            // The time text, event-type text and icon resources are derived from the entry and the
            // configured country code.
            var listItemViewInfo = ViewHelper.GetListItemViewInfo(item, _appConfigurationManager.CountryCode);

            viewHolder.EntryTimeText.Text = listItemViewInfo.FromToDurationTextWithDate;
            viewHolder.EntryTypeText.Text = listItemViewInfo.EventTypeWithDurationText;

            var odoText = string.Empty;
            // Odometer text is built only for Driving entries that have a reading; a missing start
            // or end reading shows as 0 through GetValueOrDefault. Each side becomes "prefix value
            // unit", and the prefix appears only for a Manual source. With a non-manual start, the
            // empty prefix still leaves a leading space, giving " <start> <unit>". The full line
            // reads "<start part> - <end part> (<distance> <unit>)", with every distance rounded
            // to 2 places in the locale's unit.
            if (item.OdoReading.HasValue && item.EventType == LogbookEventType.Driving)
            {
                var odoReadingStartKm = LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, item.OdoReadingStart.GetValueOrDefault(), 2);                                            
                var odoReadingEndKm = LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, item.OdoReadingEnd.GetValueOrDefault(), 2);

                var distanceTravelledInUnits = LocalisedDistance.ConvertKmForDisplayToUserLocale(_appConfigurationManager.CountryCode, item.TotalOdo, 2);

                var distanceUnitText = LocalisedDistance.GetDistanceUnit(_appConfigurationManager.CountryCode);


                var odoReadingStartStr = string.Format("{0} {1} {2}", item.OdometerReadingSourceStart == OdometerReadingSourceEnum.Manual ? LabelUtil.ManualOdometerTextPrefix : "", _commonFunctions.FormatOdometer(odoReadingStartKm), distanceUnitText);
                var odoReadingEndStr = string.Format("{0} {1} {2}", item.OdometerReadingSourceEnd == OdometerReadingSourceEnum.Manual ? LabelUtil.ManualOdometerTextPrefix : "", _commonFunctions.FormatOdometer(odoReadingEndKm), distanceUnitText);

                odoText = string.Format("{0} - {1} ({2} {3})", odoReadingStartStr, odoReadingEndStr, distanceTravelledInUnits, distanceUnitText);
               
                viewHolder.LocationText.Text = string.Format("{0}", item.ManualLocationText);
                viewHolder.RegoText.Text = item.VehicleRego;
                viewHolder.OdometerText.Text = odoText;
            }
            else
            {
                // OdometerText is cleared here, so a recycled row that last showed a Driving
                // entry does not keep that odometer text.
                viewHolder.LocationText.Text = item.ManualLocationText;
                viewHolder.RegoText.Text = item.VehicleRego;
                viewHolder.OdometerText.Text = odoText;
            }


            ViewHelper.SetBackgroundAndKeepPadding(viewHolder.StatusImageView, context.Activity.Resources.GetDrawable(listItemViewInfo.BackgroundResourceId));
            // After the background is applied, the padding is set in raw pixels, 5 on each side.
            viewHolder.StatusImageView.SetPadding(5, 5, 5, 5);
            viewHolder.StatusImageView.SetImageResource(listItemViewInfo.ImageResourceId);
            
            // Cleared first so that, when no notes match, a recycled row shows none of its
            // previous entry's notes.
            viewHolder.NoteText.Text = string.Empty;
            if (elogNotes != null)
            {
                var notes = elogNotes.FindAll((n) => { return n.LogId == item.ID; });
                viewHolder.NoteText.Text = ViewHelper.FormatNotesForDisplay(notes);
            }

            return convertView;
        }
    }
}
