/*
 * Builds the side menu as Menu sections shown through a SectionListAdapter in an
 * ExpandableListView. ReloadMenu rebuilds every section from the current driver and the
 * association's available modules. The driver section and Device section are always shown, Logbook
 * only with that module, and Messaging with either messaging module. Tapping a child runs its
 * action only when it is enabled.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Controls.SlidingMenu;
using Menu = MelreNex.Droid.NZ.Controls.SlidingMenu.Menu;

namespace MelreNex.Droid.NZ.Fragments
{
    /// <summary>
    /// The main screen's side menu. Its sections follow the modules of the device's association
    /// and whether a driver is logged in, so ReloadMenu is called when either changes.
    /// </summary>
    public class SlidingMenuFragment : MainActivityFragment
    {
        /// <summary>
        /// Prefix for the fragment type names given to ShowFragment; for example, "TermsFragment"
        /// becomes "MelreNex.Droid.NZ.Fragments.TermsFragment".
        /// </summary>
        const string FRAGMENTS = "MelreNex.Droid.NZ.Fragments.";

        ExpandableListView menuView;
        SectionListAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.SlidingMenuFragment, container, false);
            menuView = view.FindViewById<ExpandableListView>(Resource.Id.SlidingMenuView);
            adapter = new SectionListAdapter(Activity);
            menuView.SetAdapter(adapter);
            menuView.ChildClick += (sender, e) =>
            {
                var item = (Controls.SlidingMenu.MenuItem)adapter.GetChild(e.GroupPosition, e.ChildPosition);
                if (item.Enabled)
                    item.Action();
                // The tap is marked handled even for a disabled item, so it does nothing further.
                e.Handled = true;
            };
            // The first build happens here, once the adapter exists.
            ReloadMenu();
            return view;
        }

        public void ReloadMenu()
        {
            // Calls made before the view is created, or while there is no MainActivity, do
            // nothing.
            if (adapter == null || MainActivity == null)
                return;

            var modules = Mvx.Resolve<IAssociationManager>().AvailableModules;
            var driver = Mvx.Resolve<IDriverManager>().CurrentDriver;
            var sections = new List<Menu>();

            // The header shows the driver's name when someone is logged in, otherwise "Driver".
            // The section offers Log in (id 1) or Log out (id 2), never both.
            var driverSection = new Menu(driver != null ? driver.Name : "Driver");
            if (driver == null)
                driverSection.AddSectionItem(1, "Log in", Resource.Drawable.icon_arrow_cell_right_grey, MainActivity.LoginDriver);
            else
                driverSection.AddSectionItem(2, "Log out", Resource.Drawable.icon_arrow_cell_right_grey, MainActivity.Logout);
            sections.Add(driverSection);

            if (modules.Contains(ApplicationModule.Logbook))
            {
                var logbook = new Menu("Logbook");
                // Logbook, Inspection, both rules screens and Feedback are disabled while no
                // driver is logged in. Only Logbook help's state does not depend on the driver.
                logbook.AddSectionItem(10, "Logbook", Resource.Drawable.event_on_duty, () => MainActivity.ShowFragment(FRAGMENTS + "LogbookMainScreenFragment")).Enabled = driver != null;
                logbook.AddSectionItem(11, "Inspection", Resource.Drawable.certified_logo_blue, () => MainActivity.ShowFragment(FRAGMENTS + "InspectionScreenFragment")).Enabled = driver != null;
                logbook.AddSectionItem(12, "Logbook help", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.ShowFragment(FRAGMENTS + "LogbookHelpFragment"));
                logbook.AddSectionItem(13, "Logbook rules", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.StartActivity(new Intent(MainActivity, typeof(LogbookRulesScreenActivity)))).Enabled = driver != null;
                logbook.AddSectionItem(14, "Manage Logbook Rules", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.StartActivity(new Intent(MainActivity, typeof(ManageLogbookRulesScreenActivity)))).Enabled = driver != null;
                logbook.AddSectionItem(15, "Feedback", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.StartActivity(new Intent(MainActivity, typeof(LogbookPilotFeedbackScreenActivity)))).Enabled = driver != null;
                sections.Add(logbook);
            }

            // Having both messaging modules still adds the section only once.
            if (modules.Contains(ApplicationModule.Messaging) || modules.Contains(ApplicationModule.VehicleMessaging))
            {
                var messaging = new Menu("Messaging");
                messaging.AddSectionItem(20, "Messages", Resource.Drawable.icon_notification, () => MainActivity.ShowFragment(FRAGMENTS + "MessagingMainScreenFragment"));
                messaging.AddSectionItem(21, "Messaging help", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.ShowFragment(FRAGMENTS + "MessagingHelpFragment"));
                sections.Add(messaging);
            }

            // Device items depend on neither login nor modules.
            var device = new Menu("Device");
            device.AddSectionItem(30, "Home", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.ShowFragment(FRAGMENTS + "LandingPageFragment"));
            device.AddSectionItem(31, "Drive safe", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.ShowFragment(FRAGMENTS + "DriveSafeFragment"));
            device.AddSectionItem(32, "Settings", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.StartActivity(new Intent(MainActivity, typeof(AppSettingsActivity))));
            device.AddSectionItem(33, "Device information", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.StartActivity(new Intent(MainActivity, typeof(DeviceInfomationScreenActivity))));
            device.AddSectionItem(34, "Terms and conditions", Resource.Drawable.icon_arrow_cell_right_grey, () => MainActivity.ShowFragment(FRAGMENTS + "TermsFragment"));
            sections.Add(device);

            // SetMenu replaces every section. Each group is then expanded, so after each reload
            // all items show with no collapsed headers.
            adapter.SetMenu(sections);
            for (int i = 0; i < sections.Count; i++)
                menuView.ExpandGroup(i);
        }
    }
}
