namespace MelreNex.Core.Shared
{
    /// <summary>
    /// Reports a notable event of the app to App Center.
    /// </summary>
    public interface IAppCenterReporter
    {
        void Report(string message);
    }
}
