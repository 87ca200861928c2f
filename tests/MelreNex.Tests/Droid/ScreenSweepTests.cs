using System;
using System.Threading;
using Android.Widget;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Tests.CoreNZ;
using StandIn;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Droid
{
    [Collection("DEPOT_SERVER_URL")]
    public class ScreenSweepTests
    {
        [Fact]
        public void TheNewMessageNotificationCountsTheDriversNewDepotMessages()
        {
            using (var app = new App())
            {
                var database = app.Get<IDatabaseManager>();
                database.SaveItem(new MessageModel { DepotMessageID = 7001, DriverId = App.DriverId, ServerOriginated = true, Status = MessageStatus.New, Text = "Pick up at 6am" });
                database.SaveItem(new MessageModel { DepotMessageID = 7003, DriverId = App.DriverId, ServerOriginated = true, Status = MessageStatus.New, Text = "Bay 3" });
                database.SaveItem(new MessageModel { DepotMessageID = 7002, DriverId = App.DriverId, Status = MessageStatus.Delivered, Text = "Running late" });

                Assert.Equal(2, app.Get<IMessageManager>().CountMessagesWithStatus(MessageStatus.New));
            }
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
            UiThread.WaitIdle(15000);
        }

        [Fact]
        public void LoggingOutWhileWorkingOffersFinishWorkWhichOpensTheStopWorkConfirmation()
        {
            using (new StartTests())
            {
                Associate("KAURI-7731");
                Ui(() => ((MainActivity)Phone.Top).LoginDriver());
                WaitFor(() => Phone.Top.FindViewById<AutoCompleteTextView>(Resource.Id.ElogDriverAutoComplete).Adapter != null);
                Login("4821");
                WaitFor(() => Phone.Top.FindViewById<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout) != null);
                DeviceState.SetPosition(-36.85, 174.76);
                Ui(() => Phone.Top.FindViewById<LinearLayout>(Resource.Id.logbookStartStopWorkLinearLayout).PerformClick());
                WaitFor(() => Phone.Top is LogbookStartWorkScreenActivity && Phone.Top.FindViewById<Button>(Resource.Id.LogbookSubmitButton).Enabled);
                Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.LogbookSubmitButton).PerformClick());
                WaitFor(() => Phone.Top is MainActivity && Main.Current.DriverState.CurrentEntry != null);

                Ui(() => ((MainActivity)Phone.Top).Logout());
                WaitFor(() => Phone.Top is LogoutScreenActivity);
                Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.finishWorkbutton).PerformClick());
                WaitFor(() => Phone.Top is LogbookStopWorkConfirmScreenActivity);

                Assert.IsType<LogbookStopWorkConfirmScreenActivity>(Phone.Top);
            }
        }
    }
}
