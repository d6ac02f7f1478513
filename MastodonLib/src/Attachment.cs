using Newtonsoft.Json;

namespace MastodonLib
{
	/// <summary>
	/// アップロードしたメディア
	/// (/api/v1/media の応答)
	/// </summary>
	public class Attachment
	{
		[JsonProperty( "id" )]
		public ulong Id { get; set; }
	}
}
