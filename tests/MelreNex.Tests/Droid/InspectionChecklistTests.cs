using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using StandIn;
using StandIn.Host;
using Xunit;

namespace MelreNex.Tests.Droid
{
    /// <summary>The inspection checklist on the stand-in device, over the app's own managers and database.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class InspectionChecklistTests
    {
        static Activity OpenChecklist()
        {
            // Each call uses a unique folder, so GetLastInspectionDetails starts with nothing
            // saved. The not-saved test depends on this.
            DeviceState.DataFolder = Path.Combine(Path.GetTempPath(), "screens-" + Guid.NewGuid().ToString("N"));
            AppResources.AppAssembly = typeof(Main).Assembly;
            AppResources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Clears the registrations from any earlier start, so StartApplication registers fresh
            // managers.
            Mvx.ClearAll();
            Phone.StartApplication(typeof(Main));
            var intent = new Intent(Phone.App, typeof(InspectionChecklistScreenActivity));
            intent.PutExtra("registration", "KTR123");
            intent.PutExtra("new_inspection", true);
            // Clears any view state left by a previous screen, so the checklist opens as a new
            // inspection.
            InspectionChecklistScreenActivity.existingViewState = null;
            Ui(() => Phone.StartActivity(Phone.App, intent, (int)RequestCode.INSPECTION_FORM_FILLING));
            return Phone.Top;
        }

        static void Ui(Action action)
        {
            UiThread.Invoke(action);
            // Waits up to 15000 ms for the UI thread to go idle.
            UiThread.WaitIdle(15000);
        }

        static void TapItem(Activity screen, int position)
        {
            // Uses the position as both the item position and the id, with no view.
            Ui(() => screen.FindViewById<ListView>(Resource.Id.InspectionItemList).PerformItemClick(null, position, position));
        }

        [Fact]
        public void SubmittingSavesTheInspectionWithItsResults()
        {
            var screen = OpenChecklist();
            // Item 0 is tapped once and item 1 twice. The expected results show one tap giving
            // PASS and two giving FAIL.
            TapItem(screen, 0);
            TapItem(screen, 1);
            TapItem(screen, 1);
            Ui(() => screen.FindViewById<Button>(Resource.Id.InspectionSubmitButton).PerformClick());

            Assert.True(screen.IsFinishing);
            var manager = Mvx.Resolve<ILogbookVehicleInspectionManager>();
            var inspection = manager.GetLastInspectionDetails();
            Assert.Equal("KTR123", inspection.RegistrationPlate);
            Assert.Equal("FAIL", inspection.OverallResult);
            Assert.Equal(VehicleSafetyStatus.NotSafe, inspection.SafetyStatus);
            var results = manager.GetAllLocalInspectionItems(inspection.Id).Select(i => i.InspectionResult).ToList();
            // Untouched items have a null result and are left out, so only the two tapped items
            // are compared, in order.
            Assert.Equal(new[] { "PASS", "FAIL" }, results.Where(r => r != null));
        }

        [Fact]
        public void AChecklistWithEveryItemNotApplicableIsNotSaved()
        {
            var screen = OpenChecklist();
            Ui(() => screen.FindViewById<Button>(Resource.Id.InspectionSubmitButton).PerformClick());

            // With no item tapped, submit leaves the screen open and stores nothing.
            Assert.False(screen.IsFinishing);
            Assert.Null(Mvx.Resolve<ILogbookVehicleInspectionManager>().GetLastInspectionDetails());
        }
    }
}
