/*
 * Auto-increment base for note records, mapping Note and CreatedTimeStamp to the JSON keys "note"
 * and "created".
 */
using System;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
    public class BaseNoteModel : BaseAutoIncrementModel, IBaseNoteModel
    {
        [JsonProperty("note")]
        public string Note { get; set; }

        [JsonProperty("created")]
        public DateTime CreatedTimeStamp { get; set; }
    }
}
