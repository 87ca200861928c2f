/*
 * Bundle of inputs that SnapshotPdfDocumentBuilder passes to the document factory. The snapshot,
 * grouped entry data, registration number, time zone and locale arrive through the constructor and
 * cannot be reassigned from outside, while the remaining values are set by callers afterwards.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using MelreNex.Core.Shared.Models;
using Java.Util;

namespace MelreNex.Droid.NZ.Controls.PdfBuilder
{
    public class PdfGenerationContext
    {
        public LogbookSnapshotModel Snapshot { get; private set; }
        public Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> Data { get; private set; }
        public string LogbookRegistrationNo { get; private set; }
        /// <summary>
        /// CertifiedIcon, IsCertifySnapshot and both period bounds are not set by the constructor,
        /// so they stay null, false and DateTime.MinValue until assigned.
        /// </summary>
        public Bitmap CertifiedIcon { get; set; }
        public Locale Locale { get; private set; }
        public TimeZoneInfo TimeZone { get; private set; }
        public bool IsCertifySnapshot { get; set; }
        public DateTime StartOfPeriodDateTime { get; set; }
        public DateTime EndOfPeriodDateTime { get; set; }

        public PdfGenerationContext(LogbookSnapshotModel snapshot,
                                    Dictionary<string, KeyValuePair<TimelineRuler, List<LogbookEntryWrapper>>> data,
                                    string logbookRegistrationNo, TimeZoneInfo timeZone, Locale locale)
        {
            Snapshot = snapshot;
            Data = data;
            LogbookRegistrationNo = logbookRegistrationNo;
            TimeZone = timeZone;
            Locale = locale;
        }
    }
}
