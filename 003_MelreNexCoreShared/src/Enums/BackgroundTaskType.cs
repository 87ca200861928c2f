/*
 * A single background task kind, StateChange, at 1; zero is unnamed.
 */
namespace MelreNex.Core.Shared.Enums
{
    public enum BackgroundTaskType
    {
        StateChange = 1
    }
}
