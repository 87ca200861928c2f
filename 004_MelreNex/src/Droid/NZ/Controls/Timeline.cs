/*
 * Declares the data a timeline control takes, namely logbook markers, status strings, and flags
 * for extending the line to the end of the day and marking the end of a period. It also declares
 * BEHIND and OVERLAY as watermark positions.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Controls.Tooltips;
using Newtonsoft.Json;
using Android.Content.Res;
using MelreNex.Core.Shared.Enums;

namespace MelreNex.Droid.NZ.Controls
{
    internal interface ITimeline
    {
        IList<LogbookMarkerModel> MarkerList{ get; set; }
        string[] StatusList { get; set; }
        bool ExtendLineToEndOfDay { get; set; }

        bool EndOfPeriod { get; set; }
    }

    public enum WatermarkPosition { BEHIND, OVERLAY };
}
