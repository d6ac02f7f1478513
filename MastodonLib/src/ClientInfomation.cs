using Newtonsoft.Json;

namespace MastodonLib
{
	/// <summary>
	/// 登録したクライアントの情報
	/// (/api/v1/apps の応答)
	/// </summary>
	public class ClientInfomation
	{
		[JsonProperty( "client_id" )]
		public string ClientId { get; set; }

		[JsonProperty( "client_secret" )]
		public string ClientSecret { get; set; }

		[JsonProperty( "redirect_uri" )]
		public string RedirectUri { get; set; }

		/// <summary>
		/// 応答には含まれないので、呼び出し側が登録時のスコープをセットする
		/// </summary>
		[JsonIgnore]
		public OAuthScope Scope { get; set; }
	}
}
