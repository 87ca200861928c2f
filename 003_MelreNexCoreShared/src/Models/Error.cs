/*
 * Auto-increment log record with message, level string, timestamp and sent flag; unlike
 * ApplicationErrorModel, no constructor fills them.
 */
using MelreNex.Core.Shared.Repository.Attributes;
using Newtonsoft.Json;
using System;

namespace MelreNex.Core.Shared.Models
{
	public class Error : BaseAutoIncrementModel
    {
        public string ErrorMessage { get; set; }
        public string LogLevel { get; set; }

        public DateTime LogDateTime { get; set; }

        public bool SentToServer { get; set; }

        public Error()
        {

        }
    }
}
