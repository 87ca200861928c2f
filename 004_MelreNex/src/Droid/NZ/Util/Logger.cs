using Android.Accounts;
using Android.Util;
using Driver.Core;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Logging;
using System;
using System.Runtime.CompilerServices;

namespace MelreNex.Droid.NZ.Util
{
    public class Logger : BaseLogger
    {
        public override void LogMessage(string message, LogLevel level, [CallerFilePath] string tag = "mono-stdout")
        {
            tag = tag ?? "mono-stdout";
            Log(message, level, tag);
        }

        void Log(string message, LogLevel level, string tag)
        {
            if (level < CoreConstants.CurrentLoggingLevel)
                return;
            
            #if DEBUG
            Console.WriteLine(message);
            #endif
            
            tag = System.IO.Path.GetFileName(tag);
            switch (level)
            {
                case LogLevel.Development:

                    Android.Util.Log.Debug(tag, "{0} -- {1} -- {2}", tag, "DEVELOPMENT", message);
                    break;
                case LogLevel.Error:

                    Android.Util.Log.Error(tag, "{0} -- {1} -- {2}", tag, "ERROR", message);
                    break;
                case LogLevel.Info:

                    Android.Util.Log.Info(tag, "{0} -- {1} -- {2}", tag, "INFO", message);
                    break;
                case LogLevel.Warn:

                    Android.Util.Log.Warn(tag, "{0} -- {1} -- {2}", tag, "WARN", message);
                    break;
                case LogLevel.Debug:

                    Android.Util.Log.Debug(tag, "{0} -- {1} -- {2}", tag, "DEBUG", message);
                    break;

                default:
                    break;
            }
        }
    }
}
