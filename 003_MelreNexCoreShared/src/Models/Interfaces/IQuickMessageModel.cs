namespace MelreNex.Core.Shared.Models.Interfaces
{
    /// <summary>
    /// A stored quick message the driver can pick as the text of a new message.
    /// </summary>
    public interface IQuickMessageModel : IBaseAutoIncrementModel
    {
        string Text { get; set; }
    }
}
