/*
 * Contract for writing a message at a log level, with an optional tag.
 */
namespace Driver.Core
{
    public interface ILogger
    {
        void LogMessage(string message, LogLevel level, string tag = null);
    }
}
