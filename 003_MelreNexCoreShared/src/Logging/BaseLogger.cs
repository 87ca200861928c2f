using Driver.Core;

namespace MelreNex.Core.Shared.Logging
{
    /// <summary>
    /// Base of the app's logger: each platform writes the messages to its own log.
    /// </summary>
    public abstract class BaseLogger : ILogger
    {
        public abstract void LogMessage(string message, LogLevel level, string tag = null);
    }
}
