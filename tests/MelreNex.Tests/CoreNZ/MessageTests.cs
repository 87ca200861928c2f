/*
 * Covers messaging in the NZ core. One test sends a local message to a local Depot and applies the
 * depot's reply to it. The other saves settings from the depot and checks the quick messages and
 * organisation name they leave.
 */
using System;
using System.Linq;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Tests.DriverCore;
using Xunit;

namespace MelreNex.Tests.CoreNZ
{
    [Collection("DEPOT_SERVER_URL")]
    public class MessageTests
    {
        [Fact]
        public void AMessageTheDepotTookGetsItsDepotId()
        {
            // The using blocks are nested, so the App is disposed before the Depot's listener
            // closes.
            using (var depot = new Depot())
            using (var app = new App(depot.Url))
            {
                app.Get<IAppConfigurationManager>().CurrentUrlLookupCode = "NZ";
                // The active activation carries "ABC123", the registration of the vehicle that App
                // selects.
                app.Get<IDatabaseManager>().SaveItem(new DeviceActivationModel { IsActive = true, VehicleRegistration = "ABC123", Timestamp = DateTime.UtcNow });
                var messages = app.Get<IMessageManager>();
                messages.CreateNewMessage("Running late", -1, null);
                var local = messages.GetAllLocalMessages().Single();
                depot.Answer = request => Tuple.Create(200, "{\"totalResultCount\":1,\"results\":[{\"mobileMsgId\":" + local.ID + ",\"depotMsgId\":900,\"status\":\"RECEIVED\"}]}");

                messages.SendAllMessages();

                // Single asserts that sending made exactly one request.
                Assert.Equal("POST message", depot.Requests.Single());
                var sent = messages.GetAllLocalMessages().Single();
                Assert.Equal(900, sent.DepotMessageID);
                Assert.Equal(MessageStatus.Received, sent.Status);
            }
        }

        [Fact]
        public void DepotSettingsReplaceTheQuickMessagesAndNameTheOrganisation()
        {
            // No depot URL is given here, because saving settings is local.
            using (var app = new App())
            {
                var database = app.Get<IDatabaseManager>();
                database.SaveItem(new DeviceActivationModel { IsActive = true, Timestamp = DateTime.UtcNow });
                // This existing quick message is expected to be replaced, not kept next to the new
                // ones.
                database.SaveItem(new QuickMessageModel { OrderNumber = 1, Text = "Old" });
                var settings = new Driver.Core.SettingsModel
                {
                    QuickMessage = Microsoft.FSharp.Collections.ListModule.OfSeq(new[]
                    {
                        new Driver.Core.QuickMessageModel(2, "On my way", DateTime.UtcNow),
                        new Driver.Core.QuickMessageModel(1, "Loaded", DateTime.UtcNow)
                    }),
                    OrgDetails = new Driver.Core.OrgDetails("Kauri Freight", null)
                };

                ((Driver.Core.IPersistSettings)app.Get<ISettingsManager>()).Save(settings);

                Assert.Equal(new[] { "Loaded", "On my way" }, app.Get<ISettingsManager>().GetAllQuickMessages().Select(m => m.Text));
                Assert.Equal("Kauri Freight", database.GetActiveAuthorisation().OrganisationName);
            }
        }
    }
}
