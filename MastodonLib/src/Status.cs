using Newtonsoft.Json;

namespace MastodonLib
{
	/// <summary>
	/// トゥート
	/// </summary>
	public class Status
	{
		[JsonProperty( "id" )]
		public ulong Id { get; set; }

		[JsonProperty( "url" )]
		public string Url { get; set; }
	}
}
