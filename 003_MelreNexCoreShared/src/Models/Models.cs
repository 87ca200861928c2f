/*
 * Holds two obsolete inspection models keyed by a plain int ID through IBaseModel. Their Obsolete
 * attributes point to InspectionDetails and InspectionItem. Neither class carries persistence or
 * JSON attributes. InspectionDetailsModel has a DepotId that the newer header lacks.
 * InspectionItemModel links to its header through a numeric InspectionDetailsId, where
 * InspectionItem uses a string id.
 */
using MelreNex.Core.Shared.Repository.Attributes;
using System;
using MelreNex.Core.Shared.Enums;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    [Obsolete("Use InspectionDetails instead")]
    public class InspectionDetailsModel : IBaseModel
    {
        public int ID { get; set; }

        public int? Version { get; set; }
        public long? DepotId { get; set; }
        public long? DriverId { get; set; }
        public string RegistrationPlate { get; set; }
        public string RegistrationIssuingAuthority { get; set; }
        public string Category { get; set; }
        public string OverallResult { get; set; }

        public DateTime? CreatedTimeStamp { get; set; }

        public InspectionSendingStatus Status { get; set; }

        public int AttemptsAtUpdatingServer { get; set; }

        public InspectionDetailsModel()
        {
        }
    }

    [Obsolete("Use InspectionItem instead")]
    public class InspectionItemModel : IBaseModel
    {
        public int ID { get; set; }
        
        /// <summary>
        /// A long, while InspectionDetailsModel.ID is an int.
        /// </summary>
        public long InspectionDetailsId { get; set; }

        public string Identifier { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string InspectionResult { get; set; }
        public string Notes { get; set; }
        public string GroupLabel { get; set; }

        public InspectionItemModel()
        {
        }
    }
}
