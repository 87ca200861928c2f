namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// One checked point of an inspection. It belongs to the inspection whose Id matches
    /// InspectionDetailsId.
    /// </summary>
    public interface IInspectionItem : IBaseUuidModel
    {
        /// <summary>
        /// The database unique id of the inspection that this inspection item is associated to.
        /// </summary>
        string InspectionDetailsId { get; set; }

        /// <summary>
        /// Gets the inspection item identifier
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Gets the inspection item category
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Gets the human friently title for the inspection item
        /// </summary>
        string Title { get; set; }
        /// <summary>
        /// Gets the detailed description for the inspection item
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// The inspection result of the inspection poing
        /// </summary>     
        string InspectionResult { get; set; }
        /// <summary>
        /// Notes entered by the user
        /// </summary>
        string Notes { get; set; }

        /// <summary>
        /// The grouping label for the inspection item
        /// </summary>
        string GroupLabel { get;  set; }
    }
}
