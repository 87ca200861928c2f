/*
 * Wraps an MvvmCross command's delegate so each run is logged before it starts. Any exception is
 * logged with its stack trace, reported with the command name attached, and rethrown. Both command
 * classes pass their delegate through TrackedAction.Wrap.
 */
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Driver.Core;
using MelreNex.Core.Shared.Insights;

namespace MelreNex.Core.Shared.ViewModels
{
    /// <summary>
    /// An MvxCommand whose runs are logged under the command's name; a failure is logged, reported
    /// to App Center and thrown on, as TrackedMessenger does for messages.
    /// </summary>
    public class TrackedCommand : MvxCommand
    {
        /// <summary>
        /// With no name given, the name comes from the delegate's method and is read once, here at
        /// construction.
        /// </summary>
        public TrackedCommand(Action execute, string commandName = null, Func<bool> canExecute = null)
            : base(TrackedAction.Wrap(execute, commandName ?? execute.Method.Name), canExecute)
        {
        }
    }

    public class TrackedCommand<T> : MvxCommand<T>
    {
        /// <summary>
        /// The wrapper is built anew on each execution so it can capture that run's parameter, and
        /// the default name is read at that point.
        /// </summary>
        public TrackedCommand(Action<T> execute, string commandName = null, Func<T, bool> canExecute = null)
            : base(parameter => TrackedAction.Wrap(() => execute(parameter), commandName ?? execute.Method.Name)(), canExecute)
        {
        }
    }

    static class TrackedAction
    {
        public static Action Wrap(Action execute, string commandName)
        {
            return () =>
            {
                // The logger and IAppCenterUtils are resolved on every run, not at construction,
                // so they only need to be registered by the time the command first executes.
                var logger = Mvx.Resolve<ILogger>();
                logger.LogMessage($"Command {commandName} executing", LogLevel.Info, "TrackedCommand");
                try
                {
                    execute();
                }
                catch (Exception ex)
                {
                    logger.LogMessage($"Error in command {commandName}: {ex.Message}\n{ex.StackTrace}", LogLevel.Error, "TrackedCommand");
                    Mvx.Resolve<IAppCenterUtils>().Report(ex, new Dictionary<string, string> { { "Command", commandName } }, ReportSeverity.Error);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }
            };
        }
    }
}
