/*
 * Two tests. One saves messages straight into the database through App and counts the New ones
 * through IMessageManager. The other uses the StartTests depot and device (its helpers are
 * imported statically) to start work, open the messaging page and log out, following the screens
 * to the stop-work confirmation.
 */
using System;
using Android.Widget;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Fragments;
using MelreNex.Tests.CoreNZ;
using StandIn.Host;
using Xunit;
using static MelreNex.Tests.Droid.StartTests;

namespace MelreNex.Tests.Droid
{
    [Collection("DEPOT_SERVER_URL")]
    public class MessageNotificationAndLogoutTests
    {
        [Fact]
        public void TheNewMessageNotificationCountsTheDriversNewDepotMessages()
        {
            using (var app = new App())
            {
                var database = app.Get<IDatabaseManager>();
                // Only the two server-originated messages with status New make up the expected
                // count of 2.
                database.SaveItem(new MessageModel { DepotMessageID = 7001, DriverId = App.DriverId, ServerOriginated = true, Status = MessageStatus.New, Text = "Pick up at 6am" });
                database.SaveItem(new MessageModel { DepotMessageID = 7003, DriverId = App.DriverId, ServerOriginated = true, Status = MessageStatus.New, Text = "Bay 3" });
                // This message is Delivered and not server-originated, so it is excluded from the
                // count.
                database.SaveItem(new MessageModel { DepotMessageID = 7002, DriverId = App.DriverId, Status = MessageStatus.Delivered, Text = "Running late" });

                Assert.Equal(2, app.Get<IMessageManager>().CountMessagesWithStatus(MessageStatus.New));
            }
        }

        [Fact]
        public void LoggingOutFromTheMessagesPageWhileWorkingOffersFinishWorkWhichOpensTheStopWorkConfirmation()
        {
            // Constructing StartTests starts the depot process and the splash screen and holds the
            // device lock. Disposing it releases both.
            using (new StartTests())
            {
                StartWork();
                Ui(() => ((MainActivity)Phone.Top).ShowFragment(typeof(MessagingMainScreenFragment).FullName));

                Ui(() => ((MainActivity)Phone.Top).Logout());
                // The logout screen appears asynchronously, so WaitFor polls for it before its
                // button is used.
                WaitFor(() => Phone.Top is LogoutScreenActivity);
                Ui(() => Phone.Top.FindViewById<Button>(Resource.Id.finishWorkbutton).PerformClick());
                WaitFor(() => Phone.Top is LogbookStopWorkConfirmScreenActivity);

                Assert.IsType<LogbookStopWorkConfirmScreenActivity>(Phone.Top);
            }
        }
    }
}
