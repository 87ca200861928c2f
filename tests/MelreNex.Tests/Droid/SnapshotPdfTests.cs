/*
 * Builds one logbook period under the NZ rules through ILogbookStateManager and renders it with
 * PdfGenerator as a snapshot. It then checks the text the PDF draws. Text walks each page's
 * content stream, switching glyph maps at each font selection (Tf) and turning each hex string
 * shown with Tj into characters. It uses the map ToUnicode builds from that font's ToUnicode CMap,
 * and puts each shown string on its own line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Utils.Converters;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.PdfGeneration;
using MelreNex.Droid.NZ.ViewControllers;
using MelreNex.Tests.CoreNZ;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Droid
{
    [Collection("DEPOT_SERVER_URL")]
    public class SnapshotPdfTests
    {
        /// <summary>
        /// The text drawn on the pages: each font's glyph ids read back through its ToUnicode map.
        /// </summary>
        static string Text(byte[] pdf)
        {
            var text = new StringBuilder();
            // Import mode opens the document for reading its pages.
            foreach (var page in PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import).Pages)
            {
                var fonts = page.Resources.Elements.GetDictionary("/Font");
                // Maps each font resource name, such as the one given in a Tf operator, to its
                // glyph-to-text dictionary.
                var maps = fonts.Elements.Keys.ToDictionary(k => k, k => ToUnicode(fonts.Elements.GetDictionary(k).Elements.GetDictionary("/ToUnicode").Stream.UnfilteredValue));
                // The content streams are merged and decompressed. Latin-1 maps each byte to
                // exactly one char, so the regex sees the raw operators unchanged.
                var content = Encoding.Latin1.GetString(page.Contents.CreateSingleContent().Stream.UnfilteredValue);
                // Stays null until the first Tf. A Tj before any font selection would find no map.
                Dictionary<int, string> map = null;
                // Group 1 is the font name of a Tf; group 2 is the hex glyph string of a Tj.
                foreach (Match m in Regex.Matches(content, @"(/\w+) [\d.]+ Tf|<([0-9A-Fa-f\s]+)>\s*Tj"))
                {
                    if (m.Groups[1].Success)
                        map = maps[m.Groups[1].Value];
                    else
                    {
                        var glyphs = Regex.Replace(m.Groups[2].Value, @"\s", "");
                        // Glyph ids are two bytes, four hex digits each. For example, "00100011"
                        // yields ids 0x0010 and 0x0011.
                        for (int i = 0; i < glyphs.Length; i += 4)
                            text.Append(map[Convert.ToInt32(glyphs.Substring(i, 4), 16)]);
                    }
                    // Each Tj ends with a newline and a Tf adds nothing, so an asserted phrase
                    // must have been drawn within a single Tj.
                    text.Append(m.Groups[1].Success ? "" : "\n");
                }
            }
            return text.ToString();
        }

        static Dictionary<int, string> ToUnicode(byte[] cmap)
        {
            var map = new Dictionary<int, string>();
            var source = Encoding.ASCII.GetString(cmap);
            // For bfrange entries <start><end><dst>, glyphs start..end map to consecutive code
            // points from the first four hex digits of dst. For example, <0010><0012><0041> gives
            // 0x10→U+0041, 0x11→U+0042 and 0x12→U+0043.
            foreach (Match m in Regex.Matches(source, @"<([0-9A-Fa-f]{4})>\s*<([0-9A-Fa-f]{4})>\s*<([0-9A-Fa-f]{4,})>"))
                for (int g = Convert.ToInt32(m.Groups[1].Value, 16), u = Convert.ToInt32(m.Groups[3].Value.Substring(0, 4), 16); g <= Convert.ToInt32(m.Groups[2].Value, 16); g++, u++)
                    map[g] = char.ConvertFromUtf32(u);
            // The bfrange and codespacerange blocks are removed first, so their hex pairs are not
            // misread as bfchar mappings. Only the first four hex digits of each destination are
            // used.
            foreach (Match m in Regex.Matches(Regex.Replace(source, @"begin(bfrange|codespacerange).*?end\1", "", RegexOptions.Singleline), @"<([0-9A-Fa-f]{4})>\s*<([0-9A-Fa-f]{4,})>"))
                map[Convert.ToInt32(m.Groups[1].Value, 16)] = char.ConvertFromUtf32(Convert.ToInt32(m.Groups[2].Value.Substring(0, 4), 16));
            return map;
        }

        [Fact]
        public void TheSnapshotPdfHoldsTheSnapshotsDriverOrganisationTotalsAndEntries()
        {
            if (Main.Current == null)
                Phone.StartApplication(typeof(Main));
            using (var app = new App())
            {
                // The NZ rules strategy is set before any state change is recorded.
                Main.Current.LogbookRulesStrategy = new LogbookRulesStrategyNZ(Main.Current);
                // An active activation record carries the organisation name that the report is
                // expected to show.
                app.Get<IDatabaseManager>().SaveItem((IBaseAutoIncrementModel)new DeviceActivationModel { IsActive = true, OrganisationId = "ORG-7", OrganisationName = "Kiwi Freight", OrganisationAddress = "1 Quay Street, Auckland", Timestamp = DateTime.UtcNow });
                var start = DateTime.UtcNow.AddHours(-3);
                var state = app.Get<ILogbookStateManager>();
                // Work starts three hours before now, and driving follows an hour later. So the
                // expected total worked is 3h:00m, measured up to the generation time.
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.FinishWork, LogbookEventType.Work, null, true, true, 1000, null, start, false);
                state.ExecuteStateChangeBackgroundTask(LogbookEventType.Work, LogbookEventType.Drive, null, false, false, 1000, null, start.AddHours(1), false);
                // Single requires that these state changes produced exactly one period for the
                // driver.
                var period = GARROTODriverDatabase.GetLogbookPeriodsByDriverId(App.DriverId).Single();
                var entries = LogbookEntryConverter.Convert(app.Get<IDatabaseManager>().GetLogbookEntriesByPeriod(period.Id, true));

                var snapshot = new PdfGenerator().Generate("SNAP-123", LogbookSnapshotType.Snapshot, "Officer Smith", period, entries, DateTime.UtcNow);

                var text = Text(snapshot.PdfContent);
                Assert.Contains("Logbook Snapshot Report", text);
                Assert.Contains("Snapshot ID : SNAP-123", text);
                Assert.Contains("Test Driver", text);
                Assert.Contains("Licence : L123", text);
                Assert.Contains("Kiwi Freight", text);
                Assert.Contains("Enforcement Officer : Officer Smith", text);
                Assert.Contains("Total Violations : 0", text);
                Assert.Contains("ABC123", text);
                Assert.Contains("Total Hours Worked : 3h:00m", text);
            }
        }
    }
}
