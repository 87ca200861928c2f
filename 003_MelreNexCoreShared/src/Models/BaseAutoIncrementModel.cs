/*
 * Base for models keyed by an int ID that SQLite assigns on insert; JSON output leaves the ID out.
 */
using MelreNex.Core.Shared.Repository.Attributes;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    public class BaseAutoIncrementModel : IBaseAutoIncrementModel
    {
        [PrimaryKey]
        [JsonIgnore]
        [AutoIncrement]
        public int ID { get; set; }
    }
}
