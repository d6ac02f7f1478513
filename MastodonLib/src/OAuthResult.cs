using Newtonsoft.Json;

namespace MastodonLib
{
	/// <summary>
	/// AccessTokenの取得結果
	/// (/oauth/token の応答)
	/// </summary>
	public class OAuthResult
	{
		[JsonProperty( "access_token" )]
		public string AccessToken { get; set; }
	}
}
