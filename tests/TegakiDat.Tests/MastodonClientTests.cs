/*
 * Calls MastodonClient against the server at localhost:5443 and, after each call, fetches
 * /_received/last, which returns the server's last request as JSON. That JSON holds the method,
 * path, authorization header, form fields as arrays and uploaded files. SignIn chains app
 * registration, the code from the authorize page and the token exchange, so later tests start
 * authorized. The tests then check the exact shape of requests for registration, tokens, media,
 * toots, status actions, timeline paging, follow and streaming. They also check how a refused
 * token and scope strings are handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MastodonLib;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TegakiDat.Tests
{
	/// <summary>
	/// MastodonClient を https://localhost:5443 のスタンドインに対して呼ぶ
	/// </summary>
	public class MastodonClientTests
	{
		private const string Instance = "localhost:5443";

		// 1x1 の PNG
		private static readonly byte[] Png = Convert.FromBase64String( "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==" );

		private static async Task<string> GetString( string url )
		{
			using( var http = new HttpClient() )
			{
				return await http.GetStringAsync( url );
			}
		}

		// スタンドインが最後に受けたリクエスト
		private static async Task<JObject> Received()
		{
			// Each form field arrives as an array, hence the [0] indexing in the tests.
			return JObject.Parse( await GetString( "https://" + Instance + "/_received/last" ) );
		}

		// 登録、認可ページのコード、トークン取得まで
		private static async Task<MastodonClient> SignIn()
		{
			var client = new MastodonClient( Instance );
			var app = await client.RegisteringClient( "TegakiDat.Tests", OAuthScope.read | OAuthScope.write | OAuthScope.follow );
			// GetAuthURL takes its scope from the app object, so it is set here to match the
			// registration.
			app.Scope = OAuthScope.read | OAuthScope.write | OAuthScope.follow;
			var code = StandInPage.CodeOnPage( client.GetAuthURL( app ), "code" );
			client.AccessToken = ( await client.RequestAccessToken( app, code ) ).AccessToken;
			return client;
		}

		[Fact]
		public async Task SignIn_RegistersAuthorizesAndGetsToken()
		{
			var client = new MastodonClient( Instance );
			var app = await client.RegisteringClient( "TegakiDat.Tests", OAuthScope.read | OAuthScope.follow, "", "https://example.com/" );
			var form = ( await Received() )["form"];
			// Flags are joined with spaces in read, write, follow order, the redirect URI defaults
			// to out-of-band, and the website is sent as given.
			Assert.Equal( "read follow", (string)form["scopes"][0] );
			Assert.Equal( "urn:ietf:wg:oauth:2.0:oob", (string)form["redirect_uris"][0] );
			Assert.Equal( "https://example.com/", (string)form["website"][0] );

			app.Scope = OAuthScope.read | OAuthScope.follow;
			var url = client.GetAuthURL( app );
			// The query starts with response_type, client_id and scope, with the space in the
			// scope left unencoded.
			Assert.StartsWith( "https://localhost:5443/oauth/authorize?response_type=code&client_id=" + app.ClientId + "&scope=read follow&", url );
			var code = StandInPage.CodeOnPage( url, "code" );

			// The token exchange must send the client secret, the code and grant_type
			// authorization_code to /oauth/token.
			var token = await client.RequestAccessToken( app, code );
			Assert.False( string.IsNullOrEmpty( token.AccessToken ) );
			var received = await Received();
			Assert.Equal( "/oauth/token", (string)received["path"] );
			Assert.Equal( app.ClientSecret, (string)received["form"]["client_secret"][0] );
			Assert.Equal( code, (string)received["form"]["code"][0] );
			Assert.Equal( "authorization_code", (string)received["form"]["grant_type"][0] );
		}

		[Fact]
		public async Task UploadMediaAndToot_SendFileAndOptions()
		{
			var client = await SignIn();
			var path = Path.Combine( Path.GetTempPath(), "mastodon-test.png" );
			File.WriteAllBytes( path, Png );

			// Each path becomes a multipart part named file, carrying the file name and its full
			// byte length.
			var media = await client.UploadMedia( new List<string> { path } );
			var received = await Received();
			Assert.Equal( "/api/v1/media", (string)received["path"] );
			Assert.Equal( "Bearer " + client.AccessToken, (string)received["authorization"] );
			Assert.Equal( "file", (string)received["files"][0]["name"] );
			Assert.Equal( "mastodon-test.png", (string)received["files"][0]["fileName"] );
			Assert.Equal( Png.Length, (int)received["files"][0]["length"] );

			// 2つのファイル、2つのメディア ID も送れる
			var second = await client.UploadMedia( new List<string> { path, path } );
			Assert.Equal( 2, ( await Received() )["files"].Count() );

			var first = await client.Toot( "最初", Visibility.Public );
			// The arguments are text, visibility, reply id, media ids, sensitive flag and spoiler
			// text. media_ids[] repeats once per id in the given order, and visibility is sent in
			// lower case.
			var reply = await client.Toot( "返信", Visibility.Unlisted, first.Id, new List<ulong> { media.Id, second.Id }, true, "注意" );
			var form = ( await Received() )["form"];
			Assert.Equal( "返信", (string)form["status"][0] );
			Assert.Equal( new[] { media.Id.ToString(), second.Id.ToString() }, form["media_ids[]"].Select( m => (string)m ) );
			Assert.Equal( first.Id.ToString(), (string)form["in_reply_to_id"][0] );
			Assert.Equal( "true", (string)form["sensitive"][0] );
			Assert.Equal( "注意", (string)form["spoiler_text"][0] );
			Assert.Equal( "unlisted", (string)form["visibility"][0] );
			Assert.NotEqual( first.Id, reply.Id );
			Assert.Contains( reply.Id.ToString(), reply.Url );
		}

		[Fact]
		public async Task StatusActions_PostToTheirPathsAndDelete()
		{
			var client = await SignIn();
			// スタンドインの ID は本物と同じく int に収まらない
			var id = ( await client.Toot( "操作", Visibility.Public ) ).Id;
			// Ids above int.MaxValue exercise the ulong handling.
			Assert.True( id > int.MaxValue );
			// Maps each path suffix to its client method. Every call must POST to
			// /api/v1/statuses/{id}/{suffix} and return the same status id.
			var actions = new Dictionary<string, Func<ulong, Task<Status>>>
			{
				{ "reblog", client.Reblog }, { "unreblog", client.UnReblog },
				{ "favourite", client.Favorite }, { "unfavourite", client.UnFavorite },
				{ "pin", client.Pinning }, { "unpin", client.UnPinning },
				{ "mute", client.Mute }, { "unmute", client.UnMute },
			};
			foreach( var action in actions )
			{
				var status = await action.Value( id );
				var received = await Received();
				Assert.Equal( "POST /api/v1/statuses/" + id + "/" + action.Key, received["method"] + " " + received["path"] );
				Assert.Equal( id, status.Id );
			}

			// Delete uses the DELETE method on the status path, with no suffix.
			await client.Delete( id );
			var deleted = await Received();
			Assert.Equal( "DELETE /api/v1/statuses/" + id, deleted["method"] + " " + deleted["path"] );
		}

		[Fact]
		public async Task GetHomeTimeline_UsesMaxIdSinceIdAndLimit()
		{
			var client = await SignIn();
			var ids = new List<ulong>();
			for( var i = 0; i < 3; i++ )
			{
				ids.Add( ( await client.Toot( "タイムライン" + i, Visibility.Public ) ).Id );
			}

			// Here ids[2] is the max id and ids[0] the since id; both bounds are exclusive, so
			// only ids[1] comes back.
			var between = await client.GetHomeTimeline( false, (long)ids[2], (long)ids[0] );
			Assert.Equal( new[] { ids[1] }, between.Select( s => s.Id ) );

			var newest = await client.GetHomeTimeline( limit: 2 );
			// Newest first; a limit of 2 keeps the two latest.
			Assert.Equal( new[] { ids[2], ids[1] }, newest.Select( s => s.Id ) );
		}

		[Fact]
		public async Task GetCurrentUserAndFollow()
		{
			// A second signed-in account provides a distinct user to follow.
			var other = await ( await SignIn() ).GetCurrentUser();
			var client = await SignIn();

			var me = await client.GetCurrentUser();
			Assert.Equal( "user" + me.Id, me.AccountName );
			Assert.Equal( "https://localhost:5443/icon.png", me.AvatarUrl );

			var followed = await client.Follow( other.AccountName );
			Assert.Equal( other.Id, followed.Id );
			// Follow sends the account name as the form field uri.
			Assert.Equal( other.AccountName, (string)( await Received() )["form"]["uri"][0] );
		}

		[Fact]
		public async Task StartStream_SendsBearerToken()
		{
			var client = await SignIn();
			client.StartStream();
			// StartStream returns at once, so the delay gives the connection time to reach the
			// server before the last request is read.
			await Task.Delay( 1000 );
			var received = await Received();
			Assert.Equal( "/api/v1/streaming/user", (string)received["path"] );
			Assert.Equal( "Bearer " + client.AccessToken, (string)received["authorization"] );
		}

		[Fact]
		public async Task RefusedToken_ThrowsHttpRequestException()
		{
			var client = new MastodonClient( Instance );
			// The server rejects this token, and GetCurrentUser surfaces that as
			// HttpRequestException.
			client.AccessToken = "refused";
			await Assert.ThrowsAsync<HttpRequestException>( () => client.GetCurrentUser() );
		}

		[Theory]
		[InlineData( OAuthScope.read, "read" )]
		[InlineData( OAuthScope.follow | OAuthScope.read, "read follow" )]
		[InlineData( OAuthScope.follow | OAuthScope.write | OAuthScope.read, "read write follow" )]
		[InlineData( (OAuthScope)0, "" )]
		public void ScopeString_ListsSetFlagsInOrder( OAuthScope scope, string expected )
		{
			// Flags always come out as read, write, follow regardless of how they were combined;
			// no flags gives "".
			Assert.Equal( expected, OAuthExt.toScopeString( scope ) );
		}
	}
}
