/*
 * Builds OAuth-signed URLs and headers for Twitter endpoints and sends HTTP requests with retries.
 * Every endpoint is appended to apiRoot, which is read from application settings. The auth calls
 * run in order: request token, then the authorize URL shown to the user, then the access token
 * obtained from the PIN. The URL builders and SimpleSend sign with the AccessToken property, which
 * the caller must set first. All sending goes through send, which retries only on WebException.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using OAuth;

namespace ZendeZa
{
	/// <summary>
	/// OAuthUtility で署名して Twitter API を呼ぶクラス
	/// </summary>
	public partial class TwitterUtility
	{
		/// <summary>
		/// API のルート (App.config の TwitterApiRoot)
		/// </summary>
		private static readonly string apiRoot = ConfigurationManager.AppSettings["TwitterApiRoot"];

		/// <summary>
		/// clientInfo holds the consumer credentials passed to the constructor. oauth is a
		/// per-instance helper that does all the signing.
		/// </summary>
		private ClientInfomation clientInfo;
		private OAuthUtility oauth = new OAuthUtility();

		public Token AccessToken { get; set; }

		public TwitterUtility(ClientInfomation clientInfo)
		{
			this.clientInfo = clientInfo;
		}

		#region 認証

		public Token GetRequestToken()
		{
			return this.oauth.GetRequestToken(apiRoot + "oauth/request_token", this.clientInfo);
		}

		/// <summary>
		/// PINを表示する認証ページのURL
		/// </summary>
		public string CreateAuthorizeURL(Token requestToken)
		{
			return this.oauth.CreateAuthorizeURL(apiRoot + "oauth/authorize", requestToken);
		}

		public Token GetAccessToken(Token requestToken, string pin)
		{
			return this.oauth.GetAccessToken(apiRoot + "oauth/access_token", pin, requestToken, this.clientInfo);
		}

		#endregion

		#region 署名付きURL

		public string CreateVerifyCredentialsURL()
		{
			return this.oauth.CreateOAuthURL(apiRoot + "1.1/account/verify_credentials.json", "GET", this.AccessToken, this.clientInfo, Encoding.UTF8);
		}

		/// <summary>
		/// users/lookup (PostData で送る)
		/// </summary>
		public string CreateUsersLookupUrl(ulong[] ids, bool includeEntities, string format)
		{
			// The ids are joined with commas, so {1,2} gives user_id=1,2. bool.ToString returns
			// "True", which is lowered to "true". The URL is signed for POST to match PostData.
			string url = apiRoot + "1.1/users/lookup." + format + "?user_id=" + string.Join(",", ids) + "&include_entities=" + includeEntities.ToString().ToLower();
			return this.oauth.CreateOAuthURL(url, "POST", this.AccessToken, this.clientInfo, Encoding.UTF8);
		}

		/// <summary>
		/// followers/ids (userId が 0 なら screenName、それも空ならログインユーザー)
		/// </summary>
		public string CreateFollowersIdsUrl(ulong userId, string screenName, string cursor, string format)
		{
			return this.createIdsUrl("1.1/followers/ids.", userId, screenName, cursor, format);
		}

		public string CreateFriendsIdsUrl(ulong userId, string screenName, string cursor, string format)
		{
			return this.createIdsUrl("1.1/friends/ids.", userId, screenName, cursor, format);
		}

		private string createIdsUrl(string path, ulong userId, string screenName, string cursor, string format)
		{
			// cursor is appended unescaped, while only screen_name is URL-encoded. A nonzero
			// userId takes precedence, and when neither value is given no user parameter is added.
			string url = apiRoot + path + format + "?cursor=" + cursor;
			if (userId != 0)
			{
				url += "&user_id=" + userId;
			}
			else if (!string.IsNullOrEmpty(screenName))
			{
				url += "&screen_name=" + this.oauth.URLEncode(screenName);
			}
			return this.oauth.CreateOAuthURL(url, "GET", this.AccessToken, this.clientInfo, Encoding.UTF8);
		}

		#endregion

		#region 送受信

		/// <summary>
		/// GET して応答の文字列を返す。失敗したら tries 回まで試す
		/// </summary>
		/// <param name="acceptCompression">gzip/deflate で受け取るかどうか</param>
		public string DownloadData(string url, int tries, bool acceptCompression)
		{
			return this.send("GET", url, tries, acceptCompression, null, null, null);
		}

		/// <summary>
		/// POST して応答の文字列を返す。失敗したら tries 回まで試す
		/// </summary>
		public string PostData(string url, int tries)
		{
			return this.send("POST", url, tries, false, null, null, null);
		}

		/// <summary>
		/// 画像付きでツイートし、新しいステータスのIDを返す
		/// </summary>
		/// <param name="inReplyToStatusId">0 なら返信しない</param>
		/// <param name="possiblySensitive">"true" / "false"。"" ならサービスに任せる</param>
		public string SimpleSend(string text, ulong inReplyToStatusId, string[] files, int tries, string possiblySensitive)
		{
			string url = apiRoot + "1.1/statuses/update_with_media.json";
			// multipart の項目は署名に含めない
			string authorization = "OAuth " + this.oauth.CreateOAuthHeader("POST", url, this.AccessToken, this.clientInfo);

			// The boundary is a fixed prefix plus the current tick count in hex.
			string boundary = "----TegakiDat" + DateTime.Now.Ticks.ToString("x");
			var body = new MemoryStream();
			// write appends a string's UTF-8 bytes to the in-memory body. writeField emits one
			// text part: the delimiter, the Content-Disposition header, a blank line, the value
			// and a CRLF.
			Action<string> write = s =>
			{
				byte[] b = Encoding.UTF8.GetBytes(s);
				body.Write(b, 0, b.Length);
			};
			Action<string, string> writeField = (name, value) =>
				write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n");

			writeField("status", text);
			if (inReplyToStatusId != 0)
			{
				writeField("in_reply_to_status_id", inReplyToStatusId.ToString());
			}
			// Any other value, including "", sends no field at all.
			if (possiblySensitive == "true" || possiblySensitive == "false")
			{
				writeField("possibly_sensitive", possiblySensitive);
			}
			// Each file becomes its own media[] part, with the whole file read into memory. Only
			// the last path segment is sent as the file name.
			foreach (string file in files)
			{
				write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"media[]\"; filename=\"" + Path.GetFileName(file) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
				byte[] data = File.ReadAllBytes(file);
				body.Write(data, 0, data.Length);
				write("\r\n");
			}
			// The closing delimiter carries two trailing dashes, which ends the multipart body.
			write("--" + boundary + "--\r\n");

			string json = this.send("POST", url, tries, false, authorization, "multipart/form-data; boundary=" + boundary, body.ToArray());
			// 応答は1件のステータス
			return StatusList.ParseStatusJson("[" + json + "]")[0].Id.ToString();
		}

		private string send(string method, string url, int tries, bool acceptCompression, string authorization, string contentType, byte[] body)
		{
			// i counts attempts starting at 1, so tries of 1 or less allows exactly one attempt.
			// Each retry builds a new request immediately, with no delay. Exceptions other than
			// WebException escape on the first attempt.
			for (int i = 1; ; i++)
			{
				try
				{
					var req = (HttpWebRequest)WebRequest.Create(url);
					req.Method = method;
					if (acceptCompression)
					{
						req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
					}
					if (authorization != null)
					{
						req.Headers.Add(HttpRequestHeader.Authorization, authorization);
					}
					if (body != null)
					{
						req.ContentType = contentType;
						using (Stream s = req.GetRequestStream())
						{
							s.Write(body, 0, body.Length);
						}
					}
					else if (method == "POST")
					{
						// A bodiless POST still declares Content-Length: 0.
						req.ContentLength = 0;
					}
					using (WebResponse res = req.GetResponse())
					using (var sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
					{
						// The response is decoded as UTF-8 whatever charset the server declares.
						return sr.ReadToEnd();
					}
				}
				catch (WebException)
				{
					if (i >= tries)
					{
						// Once the attempts are used up, the last WebException is rethrown with
						// its stack trace kept.
						throw;
					}
				}
			}
		}

		#endregion
	}
}
