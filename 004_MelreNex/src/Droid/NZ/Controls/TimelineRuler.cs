/*
 * Draws a TimelineBar and then adds a red dot at the start time of each violation, taken from two
 * lists: one of logbook markers and one of entry wrappers. Each dot's X uses the same left offset
 * and pixels per minute as the bar, recomputed from the draw width, so the dots line up with the
 * bar's segments.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Controls
{
    /// <summary>
    /// The timeline drawn as a ruler (day view, period list, snapshot PDF): the bar's rows and
    /// segments with the violations marked under them.
    /// </summary>
    public class TimelineRuler : TimelineBar
    {
        public IList<LogbookMarkerModel> ViolationLogbookMarkerModelList { get; set; }
        public IList<LogbookEntryWrapper> ViolationMarkerList { get; set; }
        public bool IsSmall { get; private set; }

        public TimelineRuler(Context context) : this(context, false)
        {
        }

        /// <summary>
        /// Width, label offset and spacing of 0 make the bar draw across the canvas width with rows
        /// 20 pixels apart.
        /// </summary>
        public TimelineRuler(Context context, bool isSmall) : base(context, 0, 0, 0)
        {
            IsSmall = isSmall;
        }

        /// <summary>
        /// The spacing is 0 here too, so the rows fall back to 20 pixels.
        /// </summary>
        public TimelineRuler(Context context, float timelineWidth, float labelXOffset) : base(context, timelineWidth, labelXOffset, 0)
        {
        }

        protected override void OnDraw(Canvas canvas)
        {
            // The bar is drawn first so the dots lie on top of its rows and segments.
            base.OnDraw(canvas);
            var width = DrawWidth(canvas);
            var left = getLeftLabelsXOffset(width);
            var pixelsPerMinute = getPixelsPerMinute(width, left, getRightLabelsXOffset(width));
            var paint = new Paint { Color = Color.Red };
            // Violations without a start time are skipped. Each dot has a 4 pixel radius at a
            // fixed Y of 50, whatever the row height; for example, 06:00 on a bar with 1 pixel per
            // minute lands 360 pixels right of the left offset.
            foreach (var violation in ViolationLogbookMarkerModelList ?? new List<LogbookMarkerModel>())
                if (violation.StartTime.HasValue)
                    canvas.DrawCircle(left + getTimePositionInPixels(violation.StartTime.Value, pixelsPerMinute), 50, 4, paint);
            foreach (var violation in ViolationMarkerList ?? new List<LogbookEntryWrapper>())
                if (violation.StartTime.HasValue)
                    canvas.DrawCircle(left + getTimePositionInPixels(violation.StartTime.Value, pixelsPerMinute), 50, 4, paint);
        }
    }
}
