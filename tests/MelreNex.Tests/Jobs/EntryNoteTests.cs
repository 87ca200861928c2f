/*
 * Exercises manual entry of earlier work, the notes editor on the manual-entry timeline and on the
 * day view, and the add-note screen. Setup and teardown come from a StartTests instance created
 * per test and disposed with it. OpenManualEntryWithTwoWorks seeds a finished period from two days
 * back through ILogbookManager, logs in, and adds two works on the manual-entry form. It leaves
 * that screen open so each test can edit or confirm it. Saved rows are read back from
 * GARROTODriverDatabase, ordered by EntryTimeStamp and then Order, so entries with equal
 * timestamps keep a fixed order.
 */
using System;
using System.Linq;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>Manual entry of previous work, the day view and notes, on the stand-in device against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class EntryNoteTests : IDisposable
    {
        readonly StartTests app = new StartTests();

        public void Dispose() => app.Dispose();

        static void OpenManualEntryWithTwoWorks()
        {
            Associate("KAURI-7731");
            // The finish is two days and one minute back, and the period with its StartWorkDay
            // entry begins an hour before that.
            var finish = DateTime.UtcNow.AddDays(-2).AddMinutes(-1);
            var logbook = Mvx.Resolve<ILogbookManager>();
            // The period is saved for driver 1001, and the two entries below are written into it:
            // StartWorkDay as System at the start and FinishWork as Auto at the finish.
            var period = (LogbookPeriod)logbook.SaveLogbookPeriod(finish.AddHours(-1), 1001);
            logbook.SaveLogbookEntry(period, LogbookEventType.StartWorkDay, LogbookEntryType.System, LogbookEntryDepotStatus.None, finish.AddHours(-1), null, null, null);
            logbook.SaveLogbookEntry(period, LogbookEventType.FinishWork, LogbookEntryType.Auto, LogbookEntryDepotStatus.None, finish, null, null, null);
            // Logging in after seeding makes the start/stop work tap open the previous-work
            // confirmation rather than start work.
            LogInToTheLogbook();

            Tap(Resource.Id.logbookStartStopWorkLinearLayout);
            WaitFor(() => Phone.Top is LogbookManualEntryPreviousWorkConfirmActivity);
            Tap(Resource.Id.btnConfirmDone);
            // A date selection of zero or more shows that the spinner has been filled.
            WaitFor(() => Phone.Top is LogbookManualEntryPreviousWorkActivity && View<Spinner>(Resource.Id.manual_entry_work_start_date).SelectedItemPosition >= 0);
            foreach (var note in new[] { "Loading at Penrose", "Linehaul to Hamilton" })
            {
                Ui(() =>
                {
                    View<EditText>(Resource.Id.manual_entry_work_details).Text = note;
                    // Both works get the same duration bar value of 60 before being added.
                    View<SeekBar>(Resource.Id.manual_entry_duration_bar).Progress = 60;
                    View<Button>(Resource.Id.manual_entry_add_new_work).PerformClick();
                });
                // A cleared details field shows that the add went through and the form has reset.
                WaitFor(() => View<EditText>(Resource.Id.manual_entry_work_details).Text == "");
                // The next start is two hours past what the start picker shows after the reset.
                // For example, 23:15 gives hour 25, so the date spinner moves on one day (25 / 24)
                // and the picker is set to 1:15 (25 % 24).
                var (hour, minute) = (View<TimePicker>(Resource.Id.manual_entry_work_start_time).Hour + 2, View<TimePicker>(Resource.Id.manual_entry_work_start_time).Minute);
                Ui(() => View<Spinner>(Resource.Id.manual_entry_work_start_date).SetSelection(View<Spinner>(Resource.Id.manual_entry_work_start_date).SelectedItemPosition + hour / 24));
                Ui(() => (View<TimePicker>(Resource.Id.manual_entry_work_start_time).Hour, View<TimePicker>(Resource.Id.manual_entry_work_start_time).Minute) = (hour % 24, minute));
            }
        }

        [Fact]
        public void ManualEntryOfPreviousWorkSavesTheWorkWithTheBreakBetween()
        {
            OpenManualEntryWithTwoWorks();
            Tap(Resource.Id.manual_entry_work_ConfirmChanges);
            WaitFor(() => Phone.Top is LogbookStartWorkScreenActivity);

            var manual = GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(e => e.EntryType == LogbookEntryType.Manual).OrderBy(e => e.EntryTimeStamp).ThenBy(e => e.Order).Select(e => e.EventType);
            // The two works appear as StartWork and Work, each followed by a Rest, after the
            // manual StartWorkDay.
            Assert.Equal(new[] { LogbookEventType.StartWorkDay, LogbookEventType.StartWork, LogbookEventType.Rest, LogbookEventType.Work, LogbookEventType.Rest }, manual);
        }

        [Fact]
        public void ThePreviewsNotesAndDeleteButtonsEditTheEnteredWork()
        {
            OpenManualEntryWithTwoWorks();
            var list = View<ExpandableListView>(Resource.Id.manual_entry_summary_timeline_exapandable_list_view);
            // RowButton finds the timeline row that has the given button and whose first TextView,
            // from its 15th character on, equals the label, then returns that row's button.
            Button RowButton(string label, int id) => list.ItemViews().First(v => v.FindViewById(id) != null && v.Descendants().OfType<TextView>().First().Text.Substring(14) == label).FindViewById<Button>(id);

            Ui(() => RowButton("Start Work", Resource.Id.button_edit_notes).PerformClick());
            Assert.IsType<LogbookEditNotesForManualEntryScreenActivity>(Phone.Top);
            Ui(() => View<EditText>(Resource.Id.etNote).Text = "Gate code 4412");
            Tap(Resource.Id.btnEditNotesSave);
            // A count of 2 means the saved note sits beside the work details text, which became a
            // note on the same entry (see the final assertion).
            WaitFor(() => View<ListView>(Resource.Id.lvEditNotesList).Adapter.Count == 2);
            Tap(Resource.Id.btnEditNotesClose);
            Ui(() => RowButton("Work", Resource.Id.list_item_text_delete_note).PerformClick());
            // Two rows with a delete button remain once the second work has been removed.
            WaitFor(() => list.ItemViews().Count(v => v.FindViewById(Resource.Id.list_item_text_delete_note) != null) == 2);
            Tap(Resource.Id.manual_entry_work_ConfirmChanges);
            WaitFor(() => Phone.Top is LogbookStartWorkScreenActivity);

            var manual = GARROTODriverDatabase.GetAllItems<LogbookEntry>().Where(e => e.EntryType == LogbookEntryType.Manual).OrderBy(e => e.EntryTimeStamp).ThenBy(e => e.Order).ToList();
            // Deleting the second work drops both it and one Rest.
            Assert.Equal(new[] { LogbookEventType.StartWorkDay, LogbookEventType.StartWork, LogbookEventType.Rest }, manual.Select(e => e.EventType));
            // manual[1] is the StartWork entry, and its notes are the first work's details
            // followed by the note added here.
            Assert.Equal(new[] { "Loading at Penrose", "Gate code 4412" }, GARROTODriverDatabase.GetAllItems<LogbookNote>().Where(n => n.LogId == manual[1].Id).Select(n => n.Note));
        }

        [Fact]
        public void TheDayViewListsTheDaysEntriesAndTheirNotesCanBeEdited()
        {
            StartWork();
            // The "Today" button is looked up among every Button under the period timelines
            // holder.
            Ui(() => View<LinearLayout>(Resource.Id.period_timelines_holder).Descendants().OfType<Button>().First(b => b.Text == "Today").PerformClick());
            var list = View<ListView>(Resource.Id.calendar_list);
            WaitFor(() => list.Adapter.Count > 0);
            // The Start Work row is the driver's current entry, which the assertion on the saved
            // note relies on.
            var row = list.ItemViews().First(v => v.FindViewById<TextView>(Resource.Id.text_event_type).Text.StartsWith("Start Work"));

            Ui(() => row.FindViewById<Button>(Resource.Id.button_edit_notes).PerformClick());
            Assert.IsType<LogbookEditNotesScreenActivity>(Phone.Top);
            Ui(() => View<EditText>(Resource.Id.etNote).Text = "Gate code 4412");
            Tap(Resource.Id.btnEditNotesSave);
            WaitFor(() => View<ListView>(Resource.Id.lvEditNotesList).Adapter.Count > 0);
            Tap(Resource.Id.btnEditNotesClose);

            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookNote>(), n => n.Note == "Gate code 4412" && n.LogId == Main.Current.DriverState.CurrentEntry.Id);
            // The list can redraw after the editor closes, so the row text is polled.
            WaitFor(() => list.ItemViews().Any(v => v.FindViewById<TextView>(Resource.Id.text_notes).Text.Contains("Gate code 4412")));
        }

        [Fact]
        public void AddNoteSavesTheNoteOnTheCurrentEntry()
        {
            StartWork();
            Tap(Resource.Id.logbookAddNoteLinearLayout);
            Assert.IsType<LogbookAddNoteScreenActivity>(Phone.Top);
            // Tapping add with an empty note keeps the add-note screen open and saves nothing.
            Tap(Resource.Id.addbutton);
            Assert.IsType<LogbookAddNoteScreenActivity>(Phone.Top);

            Ui(() => View<EditText>(Resource.Id.noteTextview).Text = "Load checked at Penrose");
            Tap(Resource.Id.addbutton);
            WaitFor(() => Phone.Top is MainActivity);

            Assert.Contains(GARROTODriverDatabase.GetAllItems<LogbookNote>(), n => n.Note == "Load checked at Penrose" && n.LogId == Main.Current.DriverState.CurrentEntry.Id);
        }
    }
}
