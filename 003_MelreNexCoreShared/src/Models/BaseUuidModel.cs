/*
 * Base for models keyed by a string Id, marked Uuid and serialised as "gid".
 */
using MelreNex.Core.Shared.Repository.Attributes;
using MelreNex.Core.Shared.Models.Interfaces;
using Newtonsoft.Json;

namespace MelreNex.Core.Shared.Models
{
	public class BaseUuidModel : IBaseUuidModel
	{
		[PrimaryKey]
		[Uuid]
		[JsonProperty("gid")]
		public string Id { get; set; }
	}
}
