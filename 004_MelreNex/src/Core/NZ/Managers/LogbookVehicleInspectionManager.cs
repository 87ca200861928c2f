/*
 * Reads, deletes and saves vehicle inspection details and their items by passing each call on to
 * GARROTODriverDatabase and copying any returned sequences into lists. Saving ties the items to
 * their parent record through the id returned when the details are saved.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.NZ.Repository;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Repository;

namespace MelreNex.Core.NZ.Managers
{
    public class LogbookVehicleInspectionManager : ILogbookVehicleInspectionManager
    {
        public InspectionDetails GetInspectionDetailsItem(string id)
        {
            return GARROTODriverDatabase.GetItem<InspectionDetails>(id);
        }

        public IList<InspectionDetails> GetAllLocalInspectionDetails()
        {
            return GARROTODriverDatabase.GetAllItems<InspectionDetails>().ToList();
        }

        public IList<InspectionItem> GetAllLocalInspectionItems(string inspectionId)
        {
            return GARROTODriverDatabase.GetInspectionItemsByInspectionDetailsId(inspectionId).ToList();
        }

        public void DeleteAllInspectionData()
        {
            // Items are deleted before the details they belong to, so no item is left pointing at
            // deleted details if the second delete fails.
            GARROTODriverDatabase.DeleteAllRows<InspectionItem>();
            GARROTODriverDatabase.DeleteAllRows<InspectionDetails>();
        }

        public void DeleteInspectionData(string inspectionId)
        {
            GARROTODriverDatabase.DeleteInspectionDataByInspectionDetailsId(inspectionId);
        }

        public void SaveInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems)
        {
            // Saving the details, setting the ids and saving the items all run in one
            // InTransaction handed to PleaseDo.
            GARROTODriverDatabase.PleaseDo(new InTransaction(() =>
            {
                string savedId = GARROTODriverDatabase.SaveItem(inspection);

                // Every item gets the id of the details just saved, which links each item to its
                // parent.
                foreach (InspectionItem inspectionItem in inspectionItems)
                {
                    inspectionItem.InspectionDetailsId = savedId;
                }

                GARROTODriverDatabase.SaveItems(inspectionItems, false);
            }));
        }

        public InspectionDetails GetLastInspectionDetails()
        {
            return GARROTODriverDatabase.GetLastInspectionDetail();
        }
    }
}
