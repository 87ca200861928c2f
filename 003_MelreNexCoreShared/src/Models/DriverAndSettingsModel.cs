/*
 * Groups a driver and its settings under the JSON keys "driver" and "settings", so one JSON object
 * carries both.
 */
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
	public class DriverAndSettingsModel
	{
		[JsonProperty("driver")]
		public DriverModel Driver { get; set; }

		[JsonProperty("settings")]
		public DriverSettingsModel Settings { get; set; }
	}
}
