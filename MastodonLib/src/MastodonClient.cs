using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using AlreLor;

namespace MastodonLib
{
	/// <summary>
	/// No HttpClientEx is kept between REST calls, so a change to AccessToken takes effect from the
	/// next call onward.
	/// </summary>
	public class MastodonClient
	{
		// "mstdn-workers.com"
		private string _instans;

		/// <summary>
		/// HttpClientにセットするヘッダのAccessTokenを指定
		/// </summary>
		public string AccessToken;

		/// <summary>
		/// ストリーム接続時に利用するHttpClient
		/// </summary>
		private HttpClient _streamClient;

		/// <summary>
		/// MastodonClientクラスの新しいインスタンスを生成します
		/// Tls 1.2での通信を行います
		/// </summary>
		/// <param name="instans">インスタンスのURI(mstdn-workers.comなど）</param>
		public MastodonClient(string instans)
		{
			// ServicePointManager.SecurityProtocol is a static, process-wide setting, so creating
			// any instance switches the whole process to TLS 1.2.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			_instans = instans;
		}

		/// <summary>
		/// 新規クライアントを登録し、ClientId等の情報を取得
		/// (/api/v1/apps)
		/// </summary>
		public async Task<ClientInfomation> RegisteringClient(
			string clientName
			, OAuthScope scopes
			, string redirectUris = ""
			, string webSite = ""
			)
		{
			// url
			string _url = "/api/v1/apps";

			// required
			if( redirectUris == "" )
			{
				// The out-of-band redirect is used when none is given. GetAuthURL and
				// RequestAccessToken fall back to the same value when client.RedirectUri is null,
				// which keeps the redirect identical across all three steps.
				redirectUris = "urn:ietf:wg:oauth:2.0:oob";
			}

			// scope
			// http://mastodon.read.jp/versions/
			var scope = OAuthExt.toScopeString( scopes );

			// params
			var _params = new Dictionary<string, string>();
			// client_name, scopes and redirect_uris are always sent, and scopes is the string form
			// of the OAuthScope flags from OAuthExt.toScopeString.
			_params.Add( "client_name", clientName );
			_params.Add( "scopes", scope );
			_params.Add( "redirect_uris", redirectUris );

			// not required
			if( webSite != null && webSite != "" )
			{
				// website is only sent when it is neither null nor empty.
				_params.Add( "website", webSite );
			}

			var http = new HttpClientEx();

			// No access token is set here, because registering an app comes before any user token
			// exists.
			return await http.Post<ClientInfomation>(
				"https://" + this._instans + _url
				, _params
			);
		}

		/// <summary>
		/// OAuth認証するURLを取得する
		/// (/oauth/authorize)
		/// </summary>
		public string GetAuthURL( ClientInfomation client )
		{
			// Only redirect_uri is percent-encoded. For example, "urn:ietf:wg:oauth:2.0:oob"
			// becomes "urn%3Aietf%3Awg%3Aoauth%3A2.0%3Aoob", while the client id and scope string
			// are inserted as they are.
			return string.Format(
				"https://{0}/oauth/authorize?response_type=code&client_id={1}&scope={2}&redirect_uri={3}"
				, _instans
				, client.ClientId
				, OAuthExt.toScopeString( client.Scope )
				, Uri.EscapeDataString( client.RedirectUri == null ? "urn:ietf:wg:oauth:2.0:oob" : client.RedirectUri ) );
		}

		/// <summary>
		/// OAuthのAccessTokenを取得する(/oauth/token)
		/// </summary>
		/// <param name="client">最初に取得したクライアント情報</param>
		/// <param name="code">OAuth認証後に取得したCode</param>
		public async Task<OAuthResult> RequestAccessToken(
			ClientInfomation client
			, string code
			)
		{
			// params
			var param = new Dictionary<string, string>();
			param.Add( "client_id", client.ClientId );
			param.Add( "client_secret", client.ClientSecret );
			param.Add( "code", code );
			param.Add( "grant_type", "authorization_code" );
			// This must equal the redirect used in GetAuthURL for the same client, so the same
			// null fallback is applied here.
			param.Add( "redirect_uri", client.RedirectUri == null ? "urn:ietf:wg:oauth:2.0:oob" : client.RedirectUri );

			// post
			var http = new HttpClientEx();
			return await http.Post<OAuthResult>(
				"https://" + _instans + "/oauth/token"
				, param
			);
		}

		// /api/v1/media
		public async Task<Attachment> UploadMedia( List<string> files )
		{
			// url
			var url = "https://" + _instans + "/api/v1/media";

			// http
			var http = new HttpClientEx();
			// Uploading needs the user's token, unlike the three OAuth calls above.
			http.AccessToken = this.AccessToken;

			// files
			var filesParams = new List<KeyValuePair<string, string>>();
			// Every path is added under the same key "file", so a list of pairs is used. An empty
			// list posts no file part, and the response is parsed as a single Attachment.
			foreach( var filename in files )
			{
				filesParams.Add( new KeyValuePair<string, string>( "file", filename ) );
			}

			// post
			return await http.PostWithFiles<Attachment>(
				url
				, new Dictionary<string, string>()
				, filesParams
			);
		}

		/// <summary>
		/// ポストする（削除やリブログはreturnされるStatusを利用する）
		/// (/api/v1/statuses)
		/// </summary>
		/// <param name="status">内容</param>
		/// <param name="visibility">公開範囲</param>
		/// <param name="replyStatusId">返信する場合、返信元のStatusId</param>
		/// <param name="mediaIds">アップロードしたFileのId</param>
		/// <param name="sensitive">Sensitiveフラグ</param>
		/// <param name="spoilerText">SpoilerText</param>
		public async Task<Status> Toot(
			string status
			, Visibility visibility
			, ulong replyStatusId = 0
			, List<ulong> mediaIds = null
			, bool sensitive = false
			, string spoilerText = null
			)
		{
			// url
			var url = "https://" + this._instans + "/api/v1/statuses";

			// params
			var _params = new Dictionary<string, string>();
			_params.Add( "status", status );

			// replyが指定されている
			if( replyStatusId != 0 )
			{
				// An id of 0 is the default and means "not a reply", so the parameter is only sent
				// for non-zero ids.
				_params.Add( "in_reply_to_id", replyStatusId.ToString() );
			}

			// files (media_ids[] is repeated, once per id)
			var mediaParams = new List<KeyValuePair<string, string>>();
			// A Dictionary cannot hold duplicate keys, so each repeated media_ids[] entry goes
			// into a separate pair list. A null or empty list adds nothing.
			if( mediaIds != null && mediaIds.Any() )
			{
				foreach( var id in mediaIds )
				{
					mediaParams.Add( new KeyValuePair<string, string>( "media_ids[]", id.ToString() ) );
				}
			}

			// Sensitive
			if( sensitive )
			{
				_params.Add( "sensitive", "true" );
			}

			// SpoilerText
			if( !String.IsNullOrEmpty( spoilerText ) )
			{
				_params.Add( "spoiler_text", spoilerText );
			}

			//--------------------------
			// 公開範囲

			_params.Add( "visibility", visibility.ToString().ToLower() );


			//--------------------------


			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;

			// Concat places the media pairs after the dictionary entries. For example, ids 5 and 7
			// append media_ids[]=5 and media_ids[]=7 after status and visibility.
			return await http.Post<Status>(
				url
				, _params.Concat( mediaParams )
			);
		}

		/// <summary>
		/// This is shared by the reblog, favourite, pin and mute endpoints and their undo forms.
		/// Each is an authorized POST with an empty form, and the reply is parsed as a Status.
		/// </summary>
		private async Task<Status> simplePostAPI( string url )
		{
			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;

			return await http.Post<Status>(
				url
				, new Dictionary<string, string>()
			);
		}

		/// <summary>
		/// トゥートを削除する。
		/// 対象は自身のトゥートのみ。
		/// (/api/v1/statuses/:id)
		/// </summary>
		public async Task<string> Delete( ulong taregetId)
		{
			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;

			var url = "https://" + this._instans + "/api/v1/statuses/" + taregetId.ToString();
			// This returns the raw response text instead of a parsed Status.
			return await http.Delete( url );
		}

		/// <summary>
		/// ブースト
		/// (/api/v1/statuses/:id/reblog)
		/// </summary>
		public async Task<Status> Reblog(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/reblog";

			// For example, id 123 posts to /api/v1/statuses/123/reblog on the stored host.
			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// ブースト解除
		/// (/api/v1/statuses/:id/unreblog)
		/// </summary>
		public async Task<Status> UnReblog(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/unreblog";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// お気に入り
		/// (/api/v1/statuses/:id/favourite)
		/// </summary>
		public async Task<Status> Favorite(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/favourite";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// お気に入り解除
		/// (/api/v1/statuses/:id/unfavourite)
		/// </summary>
		public async Task<Status> UnFavorite(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/unfavourite";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// お知らせに上げる
		/// (/api/v1/statuses/:id/pin)
		/// </summary>
		public async Task<Status> Pinning(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/pin";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// お知らせから下げる
		/// (/api/v1/statuses/:id/unpin)
		/// </summary>
		public async Task<Status> UnPinning(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/unpin";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// ミュート
		/// (/api/v1/statuses/:id/mute)
		/// </summary>
		public async Task<Status> Mute(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/mute";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// ミュート解除
		/// (/api/v1/statuses/:id/unmute)
		/// </summary>
		public async Task<Status> UnMute(ulong taregetId)
		{
			var url = "https://" + this._instans + "/api/v1/statuses/"
				+ taregetId.ToString()
				+ "/unmute";

			return await this.simplePostAPI( url );
		}

		/// <summary>
		/// タイムラインを取得する
		/// (/api/v1/timelines/home)
		/// </summary>
		public async Task<List<Status>> GetHomeTimeline(
			bool local = false
			, long maxId = -1
			, long sinceId = -1
			, int limit = 20
		)
		{
			var url = "https://" + this._instans + "/api/v1/timelines/home";
			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;

			var _params = new Dictionary<string, string>();
			// local is always sent, as "True" or "False", since bool.ToString capitalizes.
			_params.Add( "local", local.ToString() );

			// -1 means "leave out", so max_id and since_id are only sent for other values.
			if( maxId != -1 )
			{
				_params.Add( "max_id", maxId.ToString() );
			}

			if( sinceId != -1 )
			{
				_params.Add( "since_id", sinceId.ToString() );
			}

			// limit is left out when it equals 20, its default in this method's signature.
			if( limit != 20 )
			{
				_params.Add( "limit", limit.ToString() );
			}

			return await http.Get<List<Status>>( url, _params );
		}

		/// <summary>
		/// 自身のユーザー情報を取得する
		/// (/api/v1/accounts/verify_credentials)
		/// </summary>
		public async Task<Account> GetCurrentUser()
		{
			var url = "https://" + this._instans + "/api/v1/accounts/verify_credentials";
			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;

			// null means no query parameters are added to this request.
			return await http.Get<Account>( url, null );
		}

		/// <summary>
		/// 指定したユーザーをフォローする。
		/// (/api/v1/follows)
		/// </summary>
		public async Task<Account> Follow(
			string userUri
		)
		{
			var url = "https://" + this._instans + "/api/v1/follows";

			var _params = new Dictionary<string, string>();
			// The account to follow is named by its URI and not by a numeric id. The followed
			// Account is returned.
			_params.Add( "uri", userUri );

			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;
			return await http.Post<Account>( url, _params );
		}

		public void StartStream()
		{
			var url = "https://" + this._instans + "/api/v1/streaming/user";
			var http = new HttpClientEx();
			http.AccessToken = this.AccessToken;
			// The client is kept in a field so it stays alive for the stream. Calling this again
			// disposes the stored client, which ends its stream, and replaces it.
			this._streamClient?.Dispose();
			this._streamClient = http.CreateHttpClient();
			// The request is started without being awaited, so StartStream returns before the
			// connection opens.
			_streamClient.GetStreamAsync( url );
		}
	}
}
