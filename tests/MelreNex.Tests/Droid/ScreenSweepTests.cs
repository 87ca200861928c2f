using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Tests.CoreNZ;
using Xunit;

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
    }
}
