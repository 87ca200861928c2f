namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Base for models keyed by a string UUID instead of a local integer.
    /// </summary>
    public interface IBaseUuidModel : IBaseModel
    {
        /// <summary>
        /// UUID for devices
        /// </summary>
        string Id { get; set; }

    }
}
