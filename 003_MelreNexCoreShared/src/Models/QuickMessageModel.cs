using System;
using MelreNex.Core.Shared.Models.Interfaces;

namespace MelreNex.Core.Shared.Models
{
    /// <summary>
    /// The stored form of the quick messages that Driver.Core reads from the depot's settings
    /// (Driver.Core.QuickMessageModel): its Body is the Text shown to the driver.
    /// </summary>
    public class QuickMessageModel : BaseAutoIncrementModel, IQuickMessageModel
    {
        public int OrderNumber { get; set; }

        public string Text { get; set; }

        public DateTime ModifiedDate { get; set; }

        public QuickMessageModel()
        {
        }

        public QuickMessageModel(Driver.Core.QuickMessageModel depotMessage)
        {
            OrderNumber = depotMessage.OrderNumber;
            Text = depotMessage.Body;
            ModifiedDate = depotMessage.ModifiedDate;
        }
    }
}
