/*
 * Checks the app's own service layer against the server at localhost:5443, whose _received
 * endpoints echo what it got. For Twitter it covers OAuth signing with fixed inputs, the full PIN
 * sign-in and tweet posting. GetUserData is checked for both Twitter and Mastodon, along with
 * Mastodon app-key registration, its in-memory and file caching, and board posting through
 * PPPUtilitiy. SignInTwitter and Png are shared setup steps; each test fetches its own token.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TegakiDat;
using Xunit;
using ZendeZa;

namespace TegakiDat.Tests
{
    /// <summary>
    /// サービスとのやりとり (TwitterUtility, MastodonServiceKeys, PPPUtilitiy) をスタンドインに対して確かめる
    /// </summary>
    public class ServiceClientTests
    {
        const string Host = "https://localhost:5443/";
        const string Instance = "localhost:5443";

        static string Get(string url)
        {
            // UTF-8 so the Japanese text in recorded JSON survives the download.
            return new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(url);
        }

        static string Png()
        {
            // Writes an 8x8 PNG to a fresh temp file and returns the path; tests compare the
            // recorded length with that file's size.
            string file = Path.GetTempFileName();
            using (var bmp = new Bitmap(8, 8))
            {
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// サインインのダイアログと同じ手順で PIN を得てアクセストークンにする
        /// </summary>
        static OAuth.Token SignInTwitter()
        {
            // The same chain as the dialog: request token, authorize URL, the PIN from the page,
            // then an access token with the PIN as verifier.
            var tu = new TwitterUtility(new OAuth.ClientInfomation("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET"));
            OAuth.Token requestToken = tu.GetRequestToken();
            string pin = StandInPage.CodeOnPage(tu.CreateAuthorizeURL(requestToken), "pin");
            return tu.GetAccessToken(requestToken, pin);
        }

        [Fact]
        public void RfcSignatureExample()
        {
            string normalizedUrl, normalizedParameters;
            // OAuthUtility.CreateAccessTokenURL と同じく "Get" で渡しても大文字で署名される
            string signature = new OAuth.OAuthUtility().GenerateSignature(new Uri("http://photos.example.net/photos?file=vacation.jpg&size=original"),
                "dpf43f3p2l4k3l03", "kd94hf93k423kf44", "nnch734d00sl2jdk", "pfkkdhi9sl3r4s00", "Get", "1191242096", "kllo9940pd9333jh",
                out normalizedUrl, out normalizedParameters);
            Assert.Equal("tR3+Ty81lMeYAr/Fid0kMTYa/WM=", signature);
            Assert.Equal("http://photos.example.net/photos", normalizedUrl);
        }

        // アクセストークンの要求は oauth_verifier (PIN) も署名に含める
        [Fact]
        public void AccessTokenUrlSignsTheVerifier()
        {
            var oauth = new OAuth.OAuthUtility();
            string url = oauth.CreateAccessTokenURL(Host + "oauth/access_token", "1234567", new OAuth.Token("rt", "rs"), new OAuth.ClientInfomation("ck", "cs"));
            var query = System.Web.HttpUtility.ParseQueryString(new Uri(url).Query);
            string normalizedUrl, normalizedParameters;
            // The signature is recomputed with the verifier in the URL and with the timestamp and
            // nonce taken from the built URL. Matching oauth_signature proves the verifier was
            // signed.
            string signature = oauth.GenerateSignature(new Uri(Host + "oauth/access_token?oauth_verifier=1234567"), "ck", "cs", "rt", "rs", "GET",
                query["oauth_timestamp"], query["oauth_nonce"], out normalizedUrl, out normalizedParameters);
            Assert.Equal("1234567", query["oauth_verifier"]);
            Assert.Equal(signature, query["oauth_signature"]);
        }

        [Fact]
        public async Task GetUserDataForTwitter()
        {
            OAuth.Token token = SignInTwitter();
            // For Twitter both token halves are passed; the server names users user plus id and
            // serves icon.png.
            UserSetting user = await SNSServiceUtility.GetUserData("Twitter", token.AccessToken, token.AccessTokenSecret);
            Assert.Equal("user" + user.UserID, user.UserName);
            Assert.Equal(Host + "icon.png", user.ImageUrl);
        }

        [Theory]
        [InlineData("123", "true")]
        [InlineData("", "")]
        public void TweetCarriesTextImageReplyAndSensitivity(string replyId, string sensitive)
        {
            string file = Png();
            // Send returns the new status id, which is then used to fetch what the server recorded
            // for it.
            string id = TweetPoster.Send("テスト投稿 #tegaki", file, SignInTwitter(), replyId, sensitive);

            JObject received = JObject.Parse(Get(Host + "twitter/_received/statuses/" + id));
            Assert.Equal("テスト投稿 #tegaki", (string)received["text"]);
            // 0 や "" は送らない (スタンドインには null が残る)
            Assert.Equal(replyId == "" ? "null" : replyId, received["in_reply_to_status_id"].ToString(Formatting.None));
            Assert.Equal(sensitive == "" ? "null" : sensitive, received["possibly_sensitive"].ToString(Formatting.None));
            // A matching length shows the whole image was uploaded.
            Assert.Equal(new FileInfo(file).Length, (long)received["length"]);
        }

        [Fact]
        public async Task GetUserDataForMastodon()
        {
            // Register supplies only the app keys; the test does the authorize and token steps
            // itself.
            MastodonClientKeys keys = await MastodonServiceKeys.Register(Instance);
            var client = new MastodonLib.MastodonClient(Instance);
            var info = new MastodonLib.ClientInfomation { ClientId = keys.ClientId, ClientSecret = keys.ClientSecret, Scope = MastodonLib.OAuthScope.read | MastodonLib.OAuthScope.write };
            string code = StandInPage.CodeOnPage(client.GetAuthURL(info), "code");
            string accessToken = (await client.RequestAccessToken(info, code)).AccessToken;

            // For Mastodon the instance is passed as the service name, the first token is empty
            // and the access token goes second.
            UserSetting user = await SNSServiceUtility.GetUserData(Instance, "", accessToken);
            Assert.Equal("user" + user.UserID, user.UserName);
            Assert.Equal(Instance, user.InstanceName);
        }

        [Fact]
        public async Task UnknownInstanceThrowsBeforeAnyCall()
        {
            // 通信していれば名前が引けずに HttpRequestException になる
            await Assert.ThrowsAsync<KeyNotFoundException>(() => SNSServiceUtility.GetUserData("unknown.invalid", "", "token"));
        }

        [Fact]
        public async Task RegisteredKeysAreKeptInFile()
        {
            MastodonClientKeys keys = await MastodonServiceKeys.Register(Instance);
            // 二度目は登録し直さない
            Assert.Same(keys, await MastodonServiceKeys.Register(Instance));

            // 再起動後と同じく、ファイルから読み直しても同じキー
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "mastodonkeys.json");
            // The file holds a dictionary keyed by instance name.
            var loaded = Common.JsonUtility.JsonFileRead<Dictionary<string, MastodonClientKeys>>(file)[Instance];
            Assert.Equal(keys.ClientId, loaded.ClientId);
            Assert.Equal(keys.ClientSecret, loaded.ClientSecret);
        }

        [Fact]
        public void BoardPost()
        {
            string file = Png();
            // The arguments are board URL, password, text, image and delete key. The returned
            // entry URL sits under /entries/, and swapping that to /_received/ reads what the
            // board recorded.
            string url = PPPUtilitiy.Post(Host + "board/oekaki", "oekaki-pass", "お絵かき", file, "dk");

            Assert.StartsWith(Host + "board/oekaki/entries/", url);
            JObject received = JObject.Parse(Get(url.Replace("/entries/", "/_received/")));
            Assert.Equal("お絵かき", (string)received["text"]);
            Assert.Equal("dk", (string)received["deletekey"]);
            Assert.Equal(new FileInfo(file).Length, (long)received["length"]);
        }

        [Fact]
        public void BoardRefusesWrongPassword()
        {
            // A wrong password must surface as HttpRequestException; no delete key is given.
            Assert.Throws<HttpRequestException>(() => PPPUtilitiy.Post(Host + "board/oekaki", "wrong", "お絵かき", Png(), null));
        }
    }
}
