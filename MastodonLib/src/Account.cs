using Newtonsoft.Json;

namespace MastodonLib
{
	/// <summary>
	/// ユーザー
	/// </summary>
	public class Account
	{
		[JsonProperty( "id" )]
		public ulong Id { get; set; }

		[JsonProperty( "username" )]
		public string AccountName { get; set; }

		[JsonProperty( "avatar" )]
		public string AvatarUrl { get; set; }
	}
}
