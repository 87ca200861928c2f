namespace MelreNex.Core.Shared.Repository
{
    /// <summary>
    /// Work that the database runs inside one transaction.
    /// </summary>
    public delegate void InTransaction();
}
