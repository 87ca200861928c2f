using System.Collections.Generic;
using MelreNex.Core.Shared.Models;

namespace MelreNex.Core.Shared.Managers.Interfaces
{
    /// <summary>
    /// Local store for vehicle safety inspections. An inspection and its items are linked only by
    /// the item's InspectionDetailsId, so deleting an inspection by id must also remove the items
    /// that carry that id.
    /// </summary>
    public interface ILogbookVehicleInspectionManager
    {
        /// <summary>
        /// Get the vehicle inspection details with given id
        /// </summary>
        /// <param name="id">vehicle inspection details</param>
        InspectionDetails GetInspectionDetailsItem(string id);

        /// <summary>
        /// Get all the vehicle inspection details
        /// </summary>
        /// <returns>List of vehicle inspection details</returns>
        IList<InspectionDetails> GetAllLocalInspectionDetails();

        /// <summary>
        /// Get all vehicle inspection items
        /// </summary>
        /// <param name="inspectionId">foreign key for inspection items</param>
        /// <returns>List of vehicle inspection details</returns>
        IList<InspectionItem> GetAllLocalInspectionItems(string inspectionId);

        /// <summary>
        /// Delete All vehicle inspection data that is local
        /// </summary>
        void DeleteAllInspectionData();

        /// <summary>
        /// Delete the local vehicle inspection data with the given id
        /// </summary>
        void DeleteInspectionData(string inspectionId);

        /// <summary>
        /// Save vehicle inspection details and it's items
        /// </summary>
        void SaveInspectionData(InspectionDetails inspection, List<InspectionItem> inspectionItems);

        /// <summary>
        /// Get the last inspection details.
        /// </summary>
        InspectionDetails GetLastInspectionDetails();
    }
}
