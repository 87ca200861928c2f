/*
 * Saves the 60-hour duty rule on Manage Logbook Rules and checks that the Logbook rules screen
 * shows it, moving between the two through the sliding menu by item text.
 */
using System;
using System.Linq;
using Android.Widget;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.Droid;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Jobs
{
    /// <summary>The rules screens of the sliding menu on the stand-in device, against the depot stand-in.</summary>
    [Collection("DEPOT_SERVER_URL")]
    public class RulesPilotTests : IDisposable
    {
        readonly StartTests app = new StartTests();

        public void Dispose() => app.Dispose();

        /// <summary>
        /// TapMenu clicks the first sliding-menu row whose text equals the given string. If no row
        /// matches, FindIndex gives -1 and the list indexer throws.
        /// </summary>
        internal static void TapMenu(string text) => Ui(() =>
        {
            var menu = Phone.Top.FindViewById<ExpandableListView>(Resource.Id.SlidingMenuView);
            var items = menu.ItemViews().ToList();
            var position = items.FindIndex(v => v.FindViewById<TextView>(Resource.Id.slide_menu_item_text)?.Text == text);
            menu.PerformItemClick(items[position], position, position);
        });

        [Fact]
        public void TheSixtyHourDutyPeriodSavedOnManageRulesIsShownOnTheRulesScreen()
        {
            Associate("KAURI-7731");
            LogInToTheLogbook();

            TapMenu("Manage Logbook Rules");
            Ui(() => Phone.Top.FindViewById<RadioButton>(Resource.Id.manage_logbook_rules_60_hour_rule_radio_button).PerformClick());
            Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.manage_logbook_rules_save_btn).PerformClick());
            // Saving returns straight to MainActivity, with no wait needed.
            Assert.IsType<MainActivity>(Phone.Top);

            TapMenu("Logbook rules");
            Assert.IsType<LogbookRulesScreenActivity>(Phone.Top);
            // With the 60-hour rule saved, the rules screen shows this period label and these two
            // rule values.
            Assert.Equal("60 hours in 7 days", Phone.Top.FindViewById<TextView>(Resource.Id.duty_period_label).Text);
            Assert.Equal("13h:00m", Phone.Top.FindViewById<TextView>(Resource.Id.rule_1_textReview).Text);
            Assert.Equal("2d:12h:00m", Phone.Top.FindViewById<TextView>(Resource.Id.rule_2_textReview).Text);
        }
    }
}
