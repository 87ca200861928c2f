using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.ViewControllers;

namespace MelreNex.Droid.NZ.Adapters
{
    /// <summary>
    /// The summary of the previous work entered by hand: a group per day showing its timeline,
    /// with the day's entries as its children.
    /// </summary>
    public class ManualEntryPreviewListAdapter : BaseExpandableListAdapter
    {
        private readonly Activity _activity;
        private readonly ITimeManager _timeManager;
        private List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>> _data = new List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>>();

        public ManualEntryPreviewListAdapter(Activity activity)
        {
            _activity = activity;
            _timeManager = Mvx.Resolve<ITimeManager>();
        }

        public void refreshData(List<KeyValuePair<RelativeLayout, List<TaggableJavaObjectWrapper<LogbookEntryWrapper, short>>>> data)
        {
            _data = data;
            NotifyDataSetChanged();
        }

        public override int GroupCount => _data.Count;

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
            var timeline = _data[groupPosition].Key;
            (timeline.Parent as ViewGroup)?.RemoveView(timeline);
            return timeline;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var entry = _data[groupPosition].Value[childPosition].Data;
            var start = entry.StartTime.HasValue ? entry.StartTime.Value.ToString("HH:mm") : string.Empty;
            var end = entry.EndTime.HasValue ? entry.EndTime.Value.ToString("HH:mm") : string.Empty;
            return new TextView(_activity) { Text = $"{start} - {end} {Main.Current.LogbookRulesStrategy.LogbookLabels.GetEventTypeLabel(entry.EventType)}" + (string.IsNullOrEmpty(entry.ManualLocationText) ? "" : " " + entry.ManualLocationText) };
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
