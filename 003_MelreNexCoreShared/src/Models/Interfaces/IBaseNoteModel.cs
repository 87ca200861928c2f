using System;

namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Base for note models: the note text and its creation time.
    /// </summary>
    public interface IBaseNoteModel : IBaseAutoIncrementModel
    {
        /// <summary>
        /// Note user wants to store
        /// </summary>
        string Note { get; set; }

        /// <summary>
        /// The date/time the note was create
        /// </summary>
        DateTime CreatedTimeStamp { get; set; }
    }
}
