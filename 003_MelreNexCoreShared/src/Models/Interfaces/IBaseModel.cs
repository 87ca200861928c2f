namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// Marks a model that the local store keeps as a table row.
    /// </summary>
    public interface IBaseModel
    {
    }
}
