/*
 * Dialog that takes a tweet URL and checks it against one regex. On OK it exposes the URL, the
 * numeric status ID and the @-prefixed user name. The two static helpers run the same match, so
 * callers can use them without showing the dialog.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// 返信先のツイートURLを入力するダイアログ
    /// </summary>
    public partial class frmInReplyTo : Form
    {
        /// <summary>
        /// https://twitter.com/ユーザー名/status/ID （www. と mobile. も可）
        /// </summary>
        private static readonly Regex statusUrl = new Regex(@"^https?://(www\.|mobile\.)?twitter\.com/([A-Za-z0-9_]+)/status/([0-9]+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// 返信先のURL
        /// </summary>
        public string URL { get; private set; } = "";

        /// <summary>
        /// 返信先のステータスID
        /// </summary>
        public string StatusID { get; private set; } = "";

        /// <summary>
        /// 返信先のユーザー（@付き）
        /// </summary>
        public string UserID { get; private set; } = "";

        public frmInReplyTo(string url)
        {
            InitializeComponent();
            this.textBoxURL.Text = url;
        }

        /// <summary>
        /// ツイートのURLからステータスIDを返す（ツイートのURLでなければ ""）
        /// </summary>
        public static string GetStatusID(string url)
        {
            // Regex.Match throws ArgumentNullException for a null url.
            Match m = statusUrl.Match(url);
            return m.Success ? m.Groups[3].Value : "";
        }

        /// <summary>
        /// ツイートのURLから@付きのユーザー名を返す（ツイートのURLでなければ ""）
        /// </summary>
        public static string GetUSerID(string url)
        {
            Match m = statusUrl.Match(url);
            return m.Success ? "@" + m.Groups[2].Value : "";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string id = GetStatusID(this.textBoxURL.Text);
            // An empty ID means the URL did not match. The dialog stays open and nothing is
            // stored.
            if (id == "")
            {
                MessageBox.Show(this, "返信先のツイートのURLを入力してください\n（例：https://twitter.com/ユーザー名/status/123456789）", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.URL = this.textBoxURL.Text;
            this.StatusID = id;
            this.UserID = GetUSerID(this.textBoxURL.Text);
            // The properties are set only after the check passes, so they keep "" on cancel.
            // Setting DialogResult closes the modal dialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
