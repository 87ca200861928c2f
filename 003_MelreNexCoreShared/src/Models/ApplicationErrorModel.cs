/*
 * Holds one application log record: message, level as a string, local timestamp and a
 * sent-to-server flag. The two-argument constructor fills the record and starts it unsent. The
 * empty constructor leaves every field at its default.
 */
using System;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models.Interfaces;
using Cirrious.CrossCore;

namespace MelreNex.Core.Shared.Models
{
    public class ApplicationErrorModel : BaseAutoIncrementModel, IApplicationErrorModel
    {
        public string ApplicationErrorMessage { get; set; }
        //DO NOT USE ENUM TO AVOID ANY PARSING ISSUES
        public string LogLevel { get; set; }

        public DateTime LogDateTime { get; set; }

        public bool SentToServer { get; set; }

        public ApplicationErrorModel()
        {

        }

        public ApplicationErrorModel(string logLevel, string logMessage)
        {
            // Needs an ITimeManager registered in the Mvx container, otherwise Resolve fails and
            // the record is never built.
            LogDateTime = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
            SentToServer = false;
            LogLevel = logLevel;
            ApplicationErrorMessage = logMessage;
        }
    }
}
