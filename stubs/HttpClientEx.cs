// 外部ライブラリ AlreLor の HttpClientEx の代わり（どのレジストリにも無いため）。
// MastodonLib の MastodonClient が呼ぶメンバーだけを、System.Net.Http と Newtonsoft.Json で書いたもの。
// 応答が成功でなければ HttpRequestException を投げる。
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace AlreLor
{
	public class HttpClientEx
	{
		/// <summary>
		/// セットされていれば Authorization: Bearer で送る
		/// </summary>
		public string AccessToken { get; set; }

		/// <summary>
		/// AccessTokenを持つHttpClientを作る
		/// </summary>
		public HttpClient CreateHttpClient()
		{
			var client = new HttpClient();
			if( !string.IsNullOrEmpty( this.AccessToken ) )
			{
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue( "Bearer", this.AccessToken );
			}
			return client;
		}

		/// <summary>
		/// form-urlencoded でPOSTし、応答のJSONを読む（同じキーを重ねてもよい）
		/// </summary>
		public async Task<T> Post<T>( string url, IEnumerable<KeyValuePair<string, string>> form )
		{
			return JsonConvert.DeserializeObject<T>( await this.Send( HttpMethod.Post, url, new FormUrlEncodedContent( form ) ) );
		}

		/// <summary>
		/// multipart でPOSTし、応答のJSONを読む（files はキーとファイルのパス。同じキーを重ねてもよい）
		/// </summary>
		public async Task<T> PostWithFiles<T>( string url, Dictionary<string, string> form, IEnumerable<KeyValuePair<string, string>> files )
		{
			var content = new MultipartFormDataContent();
			foreach( var kv in form )
			{
				content.Add( new StringContent( kv.Value ), kv.Key );
			}
			foreach( var kv in files )
			{
				content.Add( new ByteArrayContent( File.ReadAllBytes( kv.Value ) ), kv.Key, Path.GetFileName( kv.Value ) );
			}
			return JsonConvert.DeserializeObject<T>( await this.Send( HttpMethod.Post, url, content ) );
		}

		/// <summary>
		/// クエリを付けてGETし、応答のJSONを読む（query は null でもよい）
		/// </summary>
		public async Task<T> Get<T>( string url, Dictionary<string, string> query )
		{
			if( query != null && query.Any() )
			{
				url += "?" + string.Join( "&", query.Select( kv => System.Uri.EscapeDataString( kv.Key ) + "=" + System.Uri.EscapeDataString( kv.Value ) ) );
			}
			return JsonConvert.DeserializeObject<T>( await this.Send( HttpMethod.Get, url, null ) );
		}

		/// <summary>
		/// DELETEし、応答の文字列を返す
		/// </summary>
		public async Task<string> Delete( string url )
		{
			return await this.Send( HttpMethod.Delete, url, null );
		}

		private async Task<string> Send( HttpMethod method, string url, HttpContent content )
		{
			using( var client = this.CreateHttpClient() )
			using( var request = new HttpRequestMessage( method, url ) { Content = content } )
			using( var response = await client.SendAsync( request ) )
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}
	}
}
