/*
 * Shows the days of hand-entered previous work as an expandable list. refreshData swaps in the
 * data from the previous-work screen: each pair holds a day's timeline view as the group and its
 * tagged entry wrappers as the children. Child rows are built fresh each time. The Notes button
 * pushes the entry into the notes screen's editing context and then starts that screen. The Delete
 * button starts a DeleteManualWorkTask on the hosting LogbookManualEntryPreviousWorkActivity with
 * the row's tag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Droid.NZ.ViewControllers.ManualEntryPreviousWork;

namespace MelreNex.Droid.NZ.Adapters
{
    /// <summary>
    /// The summary of the previous work entered by hand: a group per day showing its timeline,
    /// with the day's entries as its children. A row of an entered work (tag 0 or more) has a Notes
    /// button, editing the notes on its wrapper, and a Delete button, removing the work by its tag.
    /// </summary>
    public class ManualEntryPreviewListAdapter : BaseExpandableListAdapter
    {
        private readonly Activity _activity;
        private readonly ITimeManager _timeManager;
        /// <summary>
        /// Starts empty, so GroupCount is 0 until refreshData is called.
        /// </summary>
        private List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>> _data = new List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>>();

        public ManualEntryPreviewListAdapter(Activity activity)
        {
            _activity = activity;
            _timeManager = Mvx.Resolve<ITimeManager>();
        }

        public void refreshData(List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>> data)
        {
            // The given list itself is kept, so later changes to it by the caller show after the
            // next notify.
            _data = data;
            NotifyDataSetChanged();
        }

        public override int GroupCount => _data.Count;

        /// <summary>
        /// Ids are positions, which shift when the data is replaced, so they are not stable.
        /// </summary>
        public override bool HasStableIds => false;

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return _data[groupPosition].Value[childPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return _data[groupPosition].Value.Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return _data[groupPosition].Key;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // The same timeline view is returned each time. It is detached from its previous
            // parent first, because an Android view can belong to only one parent.
            var timeline = _data[groupPosition].Key;
            (timeline.Parent as ViewGroup)?.RemoveView(timeline);
            return timeline;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var wrapped = _data[groupPosition].Value[childPosition];
            var entry = wrapped.Data;
            // Missing times print as empty. A start of 07:30 with no end gives "07:30 - " before
            // the event label.
            var start = entry.StartTime.HasValue ? entry.StartTime.Value.ToString("HH:mm") : string.Empty;
            var end = entry.EndTime.HasValue ? entry.EndTime.Value.ToString("HH:mm") : string.Empty;
            // The manual location text is appended after a space only when it is present.
            var text = new TextView(_activity) { Text = $"{start} - {end} {Main.Current.LogbookRulesStrategy.LogbookLabels.GetEventTypeLabel(entry.EventType)}" + (string.IsNullOrEmpty(entry.ManualLocationText) ? "" : " " + entry.ManualLocationText) };
            // A negative tag gives a plain text row without Notes or Delete buttons.
            if (wrapped.Tag < 0)
            {
                return text;
            }

            var row = new LinearLayout(_activity);
            var notesButton = new Button(_activity) { Id = Resource.Id.button_edit_notes, Text = Main.Current.LogbookRulesStrategy.LogbookLabels.GetNotesText() };
            notesButton.Click += (sender, e) =>
            {
                // The entry must be in the editing context before the notes screen starts, because
                // the screen gets it there and not from the intent.
                LogbookEditNotesForManualEntryScreenActivity.PushModelInEditingContext(entry);
                _activity.StartActivityForResult(new Intent(_activity, typeof(LogbookEditNotesForManualEntryScreenActivity)), Convert.ToInt16(RequestCode.RETURNED_BACK_FROM_DELETE_CONFIRMATION_VIEW));
            };
            var deleteButton = new Button(_activity) { Id = Resource.Id.list_item_text_delete_note, Text = "Delete" };
            // The cast requires the hosting activity to be a
            // LogbookManualEntryPreviousWorkActivity. Any other host throws when Delete is tapped.
            deleteButton.Click += (sender, e) => new DeleteManualWorkTask((LogbookManualEntryPreviousWorkActivity)_activity, wrapped.Tag).Execute();
            row.AddView(text);
            row.AddView(notesButton);
            row.AddView(deleteButton);
            return row;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
