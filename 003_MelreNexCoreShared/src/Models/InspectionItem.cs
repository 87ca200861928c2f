/*
 * One checked item of an inspection, keyed by its own string Id. InspectionDetailsId holds the
 * string Id of the InspectionDetails header it belongs to.
 */
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Repository.Attributes;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    public class InspectionItem : BaseUuidModel, IInspectionItem
    {
        public string InspectionDetailsId { get; set; }
        public string Identifier { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string InspectionResult { get; set; }
        public string Notes { get; set; }
        public string GroupLabel { get; set; }
    }
}
