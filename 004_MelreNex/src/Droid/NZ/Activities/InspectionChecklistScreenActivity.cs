/*
 * Builds the vehicle inspection checklist from a fixed table and records it. A new inspection
 * keeps each item's result in the static existingViewState, so reopening the screen before
 * submitting restores the taps. Every tap, and the first load, goes through ShowItems, which
 * rebuilds the list text and the status button together. Submit saves the inspection and its items
 * through the inspection manager, clears the kept results, starts a background sync for the
 * driver's depot and closes with Ok. The read-only mode loads the newest saved inspection instead,
 * and leaves the item taps and submit button unwired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Droid.NZ.Activities
{
    /// <summary>
    /// The vehicle inspection checklist. Tapping an item steps its result through N/A, PASS and
    /// FAIL; submitting saves the inspection with its items and sends it to the depot. Opened for
    /// previous inspections, it shows the last one of the registration without the submit button.
    /// </summary>
    [Activity(Label = "Inspection Checklist", Theme = "@style/NoActionBar")]
    public class InspectionChecklistScreenActivity : TrackedActivity, IInspectionChecklistActivity
    {
        // Item results by identifier, kept while one inspection is filled in; the inspection screen
        // clears it before a new one.
        public static Dictionary<string, string> existingViewState;

        /// <summary>
        /// Each row is category, identifier and title. The identifier is the key into
        /// existingViewState, and the row order is the list order, so an item's list position
        /// indexes _items directly.
        /// </summary>
        static readonly string[,] Checklist =
        {
            { "Exterior", "lights", "Lights and indicators" },
            { "Exterior", "tyres", "Tyres and wheel nuts" },
            { "Exterior", "mirrors", "Mirrors and windscreen" },
            { "Exterior", "load", "Load and restraints" },
            { "Cab", "brakes", "Brakes and air pressure" },
            { "Cab", "horn", "Horn and wipers" },
            { "Cab", "seatbelts", "Seat belts" },
            { "Engine", "fluids", "Oil, coolant and fuel" }
        };

        private ILogger _logger;
        private ILogbookVehicleInspectionManager _inspectionManager;
        private ListView _itemList;
        private Button _statusButton;
        private List<InspectionItem> _items;
        private bool _readOnly;

        public Activity ActivityContext { get; set; }

        public bool HasAnyItemBeenMarkedAsFailure
        {
            set { _statusButton.Text = GetString(value ? Resource.String.Button_FAIL : Resource.String.Button_PASS); }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _logger = Mvx.Resolve<ILogger>();
            _logger.LogMessage("Starting Inspection Checklist Screen - OnCreate.", LogLevel.Info, CoreConstants.InspectionChecklistActivityTag);
            _inspectionManager = Mvx.Resolve<ILogbookVehicleInspectionManager>();
            ActivityContext = this;
            SetContentView(Resource.Layout.InspectionChecklistScreen);

            var registration = Intent.GetStringExtra("registration");
            // The extra defaults to true, so an intent without it opens an editable new
            // inspection.
            _readOnly = !Intent.GetBooleanExtra("new_inspection", true);
            FindViewById<TextView>(Resource.Id.InspectionRegoText).Text = registration;
            _statusButton = FindViewById<Button>(Resource.Id.InspectionStatusButton);
            _itemList = FindViewById<ListView>(Resource.Id.InspectionItemList);

            if (_readOnly)
            {
                // An empty or missing registration matches every saved inspection. Otherwise only
                // that plate's inspections count, and the newest by CreatedTimeStamp is shown.
                var previous = _inspectionManager.GetAllLocalInspectionDetails()
                    .Where(i => string.IsNullOrEmpty(registration) || i.RegistrationPlate == registration)
                    .OrderByDescending(i => i.CreatedTimeStamp).FirstOrDefault();
                // With no saved inspection, the list is empty and the date text below is blank.
                _items = previous != null ? _inspectionManager.GetAllLocalInspectionItems(previous.Id).ToList() : new List<InspectionItem>();
                FindViewById<TextView>(Resource.Id.InspectionDateText).Text = previous?.CreatedTimeStamp?.ToLocalTime().ToString("g") ?? "";
                FindViewById<Button>(Resource.Id.InspectionSubmitButton).Visibility = ViewStates.Gone;
            }
            else
            {
                // Results are restored by identifier. An identifier with no kept entry leaves
                // result null, which shows as N/A.
                if (existingViewState == null)
                    existingViewState = new Dictionary<string, string>();
                _items = new List<InspectionItem>();
                for (int i = 0; i < Checklist.GetLength(0); i++)
                {
                    string result;
                    existingViewState.TryGetValue(Checklist[i, 1], out result);
                    _items.Add(new InspectionItem { GroupLabel = Checklist[i, 0], Category = Checklist[i, 0], Identifier = Checklist[i, 1], Title = Checklist[i, 2], InspectionResult = result });
                }
                FindViewById<TextView>(Resource.Id.InspectionDateText).Text = DateTime.Now.ToString("g");
                // Taps are wired only for a new inspection, so a read-only list ignores them.
                _itemList.ItemClick += (sender, e) => StepResult(_items[e.Position]);
                FindViewById<Button>(Resource.Id.InspectionSubmitButton).Click += delegate { Submit(registration); };
            }

            FindViewById<Button>(Resource.Id.InspectionCancelButton).Click += delegate
            {
                SetResult(Result.Canceled);
                Finish();
            };
            ShowItems();
        }

        private void StepResult(InspectionItem item)
        {
            // Results cycle null → PASS → FAIL → null. A third tap on an item returns it to N/A.
            item.InspectionResult = item.InspectionResult == null ? "PASS" : item.InspectionResult == "PASS" ? "FAIL" : null;
            // The result is kept by identifier so it survives the activity being recreated before
            // submitting.
            existingViewState[item.Identifier] = item.InspectionResult;
            ShowItems();
        }

        private void ShowItems()
        {
            // The adapter is replaced on each call. A row reads e.g. "Exterior - Lights and
            // indicators: N/A".
            _itemList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1,
                _items.Select(i => $"{i.GroupLabel} - {i.Title}: {i.InspectionResult ?? "N/A"}").ToList());
            // One FAIL anywhere turns the status button to FAIL. Otherwise it shows PASS,
            // including when every item is N/A.
            HasAnyItemBeenMarkedAsFailure = _items.Any(i => i.InspectionResult == "FAIL");
        }

        private void Submit(string registration)
        {
            // All-N/A blocks the submit. A single PASS or FAIL item is enough to save.
            if (_items.All(i => i.InspectionResult == null))
            {
                Toast.MakeText(this, Resource.String.ChecklistAllNaMessageText, ToastLength.Long).Show();
                return;
            }

            // One failed item makes the whole inspection FAIL and NotSafe.
            var failed = _items.Any(i => i.InspectionResult == "FAIL");
            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            var inspection = new InspectionDetails
            {
                DriverId = driver?.DepotId,
                RegistrationPlate = registration,
                Category = "Daily",
                OverallResult = failed ? "FAIL" : "PASS",
                SafetyStatus = failed ? VehicleSafetyStatus.NotSafe : VehicleSafetyStatus.Safe,
                CreatedTimeStamp = DateTime.UtcNow,
                Status = InspectionSendingStatus.New
            };
            _inspectionManager.SaveInspectionData(inspection, _items);
            // Cleared after saving, so the next new inspection starts with every item at N/A.
            existingViewState = null;

            // Sent to the depot in the background; one that fails stays New and goes with the next
            // sync.
            if (driver?.DepotId != null)
            {
                // The depot id is read here, on the UI thread, and only the value goes to the
                // background task.
                var depotId = driver.DepotId.Value;
                Task.Run(() => Mvx.Resolve<ILogbookSyncManager>().SyncInspectionData(depotId));
            }

            SetResult(Result.Ok);
            Finish();
        }
    }
}
