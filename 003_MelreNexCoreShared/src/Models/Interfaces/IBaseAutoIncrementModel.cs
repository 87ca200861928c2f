namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Base for models keyed by a local auto-increment integer.
    /// </summary>
    public interface IBaseAutoIncrementModel : IBaseModel
    {
        /// <summary>
        /// Auto increment id for devices
        /// </summary>
        int ID { get; set; }

    }
}
