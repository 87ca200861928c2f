using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Controls
{
    /// <summary>
    /// One day (24 hours) drawn as a bar: the status labels on the left, a row per status and a
    /// segment per marker. X of a time is the left labels offset plus its minutes times the pixels
    /// per minute.
    /// </summary>
    public class TimelineBar : View, ITimeline
    {
        protected const float MINUTES_PER_DAY = 24 * 60;

        protected readonly float timelineWidth;
        protected readonly float labelXOffset;
        protected readonly float textVerticalSpacing;
        float workStartX = -1, workEndX = -1;

        public IList<LogbookMarkerModel> MarkerList { get; set; }
        public string[] StatusList { get; set; }
        public bool ExtendLineToEndOfDay { get; set; }
        public bool EndOfPeriod { get; set; }

        public TimelineBar(Context context, float timelineWidth, float labelXOffset, float textVerticalSpacing) : base(context)
        {
            this.timelineWidth = timelineWidth;
            this.labelXOffset = labelXOffset;
            this.textVerticalSpacing = textVerticalSpacing;
        }

        public static float getLeftLabelsXOffset(float timelineWidth)
        {
            return timelineWidth * 0.1f;
        }

        public static float getRightLabelsXOffset(float timelineWidth)
        {
            return timelineWidth * 0.05f;
        }

        public static float getPixelsPerMinute(float timelineWidth, float leftLabelsXOffset, float rightLabelsXOffset)
        {
            return (timelineWidth - leftLabelsXOffset - rightLabelsXOffset) / MINUTES_PER_DAY;
        }

        public static float getTimePositionInPixels(DateTime time, float pixelsPerMinute)
        {
            return (float)time.TimeOfDay.TotalMinutes * pixelsPerMinute;
        }

        /// <summary>
        /// The work zone drawn under the bar, from the start of work to the work day limit.
        /// </summary>
        public void setWorkStartEnd(float startX, float endX)
        {
            workStartX = startX;
            workEndX = endX;
            Invalidate();
        }

        protected float DrawWidth(Canvas canvas)
        {
            return timelineWidth > 0 ? timelineWidth : canvas.Width;
        }

        protected override void OnDraw(Canvas canvas)
        {
            var width = DrawWidth(canvas);
            var left = getLeftLabelsXOffset(width);
            var right = getRightLabelsXOffset(width);
            var pixelsPerMinute = getPixelsPerMinute(width, left, right);
            var paint = new Paint(PaintFlags.AntiAlias) { Color = Color.Black, StrokeWidth = 2 };
            var rowHeight = textVerticalSpacing > 0 ? textVerticalSpacing : 20;

            if (workStartX >= 0)
                canvas.DrawRect(workStartX, 0, workEndX, rowHeight * 2, new Paint { Color = Color.Gray });

            var statuses = StatusList ?? new string[0];
            for (int i = 0; i < statuses.Length; i++)
            {
                canvas.DrawText(statuses[i], labelXOffset, rowHeight * (i + 1), paint);
                canvas.DrawLine(left, rowHeight * (i + 1), width - right, rowHeight * (i + 1), paint);
            }
            for (int hour = 0; hour <= 24; hour++)
                canvas.DrawLine(left + hour * 60 * pixelsPerMinute, 0, left + hour * 60 * pixelsPerMinute, rowHeight * statuses.Length, paint);

            var markers = MarkerList ?? new List<LogbookMarkerModel>();
            for (int i = 0; i < markers.Count; i++)
            {
                var marker = markers[i];
                if (!marker.StartTime.HasValue)
                    continue;
                var startX = left + getTimePositionInPixels(marker.StartTime.Value, pixelsPerMinute);
                // A marker ending on another day runs to the end of this one, as does the last
                // marker when the line is extended to the end of the day.
                var endX = marker.EndTime.HasValue && marker.EndTime.Value.Date == marker.StartTime.Value.Date
                    ? left + getTimePositionInPixels(marker.EndTime.Value, pixelsPerMinute)
                    : width - right;
                if (i == markers.Count - 1 && ExtendLineToEndOfDay)
                    endX = width - right;
                var y = rowHeight * (marker.EventType.IsRestOrFinishWork() ? 2 : 1);
                // A segment is a bar over its row line, so it shows apart from the line.
                canvas.DrawLine(startX, y, endX, y, new Paint { Color = Color.Black, StrokeWidth = rowHeight / 2 });
            }
            if (EndOfPeriod && markers.Count > 0)
                canvas.DrawText("|", width - right, rowHeight, paint);
        }
    }
}
