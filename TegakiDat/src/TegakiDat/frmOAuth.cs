/*
 * Dialog that collects credentials for the service chosen in a combo box and, on OK, exposes them
 * through InstanceName, ScreenName, AccessToken and DeleteKey. For Twitter or Mastodon the user
 * first fetches an authorization URL, which stores a request token or a registered client in
 * fields. The user then opens that URL in a browser and enters the returned PIN or code, and OK
 * exchanges it for an access token. For PPP and TEGAKI the typed fields are copied into the
 * outputs without any network call. Changing the service clears the stored token state, so the URL
 * must be fetched again.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using MastodonLib;
using ZendeZa;

namespace TegakiDat
{
    /// <summary>
    /// アカウントの認証ダイアログ
    /// </summary>
    public partial class frmOAuth : Form
    {
        /// <summary>
        /// インスタンス名（"Twitter"、Mastodonのホスト名、"PPP:名前"、"TEGAKI:名前"）
        /// </summary>
        public string InstanceName { get; private set; } = "";

        /// <summary>
        /// ユーザー名（掲示板のみ）
        /// </summary>
        public string ScreenName { get; private set; } = "";

        /// <summary>
        /// Twitterはアクセストークンとシークレット、Mastodonはシークレットにアクセストークン、
        /// 掲示板はトークンにURL、シークレットにパスワード
        /// </summary>
        public OAuth.Token AccessToken { get; private set; }

        /// <summary>
        /// 削除キー（TEGAKIのみ）
        /// </summary>
        public string DeleteKey { get; private set; } = "";

        /// <summary>
        /// _twitter and _requestToken are set in buttonGetURL_Click and read in buttonOK_Click.
        /// _mastodonInstance records the host the client was registered on, so later edits to the
        /// instance box do not change where the code is redeemed.
        /// </summary>
        private TwitterUtility _twitter;
        private OAuth.Token _requestToken;
        private string _mastodonInstance;
        private ClientInfomation _mastodonClient;

        /// <param name="serviceName">最初に選んでおくサービス（"" はTwitter）</param>
        public frmOAuth(string serviceName)
        {
            InitializeComponent();
            // IndexOf returns -1 for an unknown or empty name, and Math.Max turns that into index
            // 0. Changing SelectedIndex from its initial -1 raises SelectedIndexChanged, which
            // sets up which groups are enabled.
            this.comboBoxService.SelectedIndex = Math.Max(0, this.comboBoxService.Items.IndexOf(serviceName));
        }

        private void comboBoxService_SelectedIndexChanged(object sender, EventArgs e)
        {
            string service = this.comboBoxService.Text;
            this.groupBoxOAuth.Enabled = (service == "Twitter" || service == "Mastodon");
            this.textBoxInstance.Enabled = (service == "Mastodon");
            this.groupBoxBoard.Enabled = (service == "PPP" || service == "TEGAKI");
            this.textBoxDeleteKey.Enabled = (service == "TEGAKI");
            // 取得済みの認証URLは選び直したサービスでは使えない
            this._requestToken = null;
            this._mastodonClient = null;
            this.textBoxAuthURL.Text = "";
        }

        private async void buttonGetURL_Click(object sender, EventArgs e)
        {
            // The button is disabled while the awaited registration runs, so repeated clicks
            // cannot overlap. The finally block re-enables it on every exit, including the early
            // return.
            this.buttonGetURL.Enabled = false;
            try
            {
                // Every non-Twitter service is treated as Mastodon here. That holds because the
                // OAuth group is enabled only for Twitter and Mastodon.
                if (this.comboBoxService.Text == "Twitter")
                {
                    this._twitter = new TwitterUtility(new OAuth.ClientInfomation("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET"));
                    this._requestToken = this._twitter.GetRequestToken();
                    this.textBoxAuthURL.Text = this._twitter.CreateAuthorizeURL(this._requestToken);
                }
                else
                {
                    if (this.textBoxInstance.Text == "")
                    {
                        MessageBox.Show(this, "インスタンスを入力してください", Resource.MSGBox_Check, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // アプリの登録がまだのインスタンスではここで登録する
                    string instance = this.textBoxInstance.Text;
                    MastodonClientKeys keys = await MastodonServiceKeys.Register(instance);
                    var client = new ClientInfomation();
                    client.ClientId = keys.ClientId;
                    client.ClientSecret = keys.ClientSecret;
                    // The registered id and secret go into the client object, which the OK handler
                    // later sends back together with the code.
                    client.Scope = OAuthScope.read | OAuthScope.write;
                    this.textBoxAuthURL.Text = new MastodonClient(instance).GetAuthURL(client);
                    // The instance and client are stored only after the URL has been built, so a
                    // failed registration does not overwrite them.
                    this._mastodonInstance = instance;
                    this._mastodonClient = client;
                }
            }
            catch
            {
                // Any failure, whether from registration, the request token or URL building,
                // produces this one generic message.
                MessageBox.Show(this, Resource.Error_GetOAuthURL, Resource.MSGBox_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.buttonGetURL.Enabled = true;
            }
        }

        private void buttonOpenBrowser_Click(object sender, EventArgs e)
        {
            // An empty box means no URL has been fetched, or it was cleared by a service change.
            if (this.textBoxAuthURL.Text != "")
            {
                ZendeZa.Utility.OpenUrlOnBrowser(this, this.textBoxAuthURL.Text, false, "");
            }
        }

        private async void buttonOK_Click(object sender, EventArgs e)
        {
            string service = this.comboBoxService.Text;
            if (service == "Twitter" || service == "Mastodon")
            {
                // A non-null stored token means a URL was fetched for the current service, because
                // a service change nulls both tokens.
                if ((this._requestToken == null && this._mastodonClient == null) || this.textBoxPin.Text == "")
                {
                    MessageBox.Show(this, "認証URLを取得し、表示されたPIN（コード）を入力してください", Resource.MSGBox_Check, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.buttonOK.Enabled = false;
                try
                {
                    if (service == "Twitter")
                    {
                        this.AccessToken = this._twitter.GetAccessToken(this._requestToken, this.textBoxPin.Text);
                        this.InstanceName = "Twitter";
                    }
                    else
                    {
                        // Mastodonのアクセストークンはシークレット側に入れる（GetUserDataがそこから読む）
                        OAuthResult result = await new MastodonClient(this._mastodonInstance).RequestAccessToken(this._mastodonClient, this.textBoxPin.Text);
                        this.AccessToken = new OAuth.Token("", result.AccessToken);
                        this.InstanceName = this._mastodonInstance;
                    }
                }
                catch (Exception ex) when (ex is HttpRequestException || (ex as WebException)?.Response is HttpWebResponse res && res.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // PIN（コード）が違うとき
                    MessageBox.Show(this, Resource.Error_GetAccessToken401, Resource.MSGBox_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The filter sends an HttpRequestException, or a WebException carrying a 401
                    // response, to the wrong-code message. Other failures fall through to the
                    // generic catch. Both catches return before DialogResult is set, so the dialog
                    // stays open for another try.
                    return;
                }
                catch
                {
                    MessageBox.Show(this, Resource.SettingForm_ErrorOAuth, Resource.MSGBox_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    // This also runs on both early returns, so the button is never left disabled.
                    this.buttonOK.Enabled = true;
                }
            }
            else
            {
                // The delete key is not required even for TEGAKI; an empty box gives an empty
                // DeleteKey.
                if (this.textBoxBoardName.Text == "" || this.textBoxBoardURL.Text == "" || this.textBoxPassword.Text == "" || this.textBoxUserName.Text == "")
                {
                    MessageBox.Show(this, "掲示板名、URL、パスワード、ユーザー名を入力してください", Resource.MSGBox_Check, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // For example, service PPP with board name foo gives "PPP:foo". The token's first
                // part holds the board URL and its second part holds the password.
                this.InstanceName = service + ":" + this.textBoxBoardName.Text;
                this.ScreenName = this.textBoxUserName.Text;
                this.AccessToken = new OAuth.Token(this.textBoxBoardURL.Text, this.textBoxPassword.Text);
                if (service == "TEGAKI")
                {
                    this.DeleteKey = this.textBoxDeleteKey.Text;
                }
            }
            // This is reached only after success on either path. It closes the modal dialog with
            // OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
