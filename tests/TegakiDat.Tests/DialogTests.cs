/*
 * Drives frmInReplyTo and frmOAuth as a user would: show the form, fill controls looked up by
 * name, and press buttons through Click. Click pumps messages and runs queued async continuations
 * on the test thread until the pressed button is enabled again. Meanwhile a timer closes any
 * message box and collects its caption. The sign-in tests read the code from the authorize page
 * through StandInPage.CodeOnPage and need the server at localhost:5443. The refusal tests compare
 * captions and check that DialogResult stays None.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TegakiDat.Tests
{
    /// <summary>
    /// 返信先のURLの規則と、認証ダイアログ（frmOAuth）を操作しての各種アカウントのサインイン
    /// （スタンドイン https://localhost:5443 が必要）
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Only twitter.com hosts, with or without a subdomain such as mobile., and a
        /// /user/status/id path yield values. The user gets an @ prefix and the query is dropped,
        /// so ?s=20 still gives 456. Any other host, a bare profile or an empty string gives "" for
        /// both.
        /// </summary>
        [Theory]
        [InlineData("https://twitter.com/alice/status/123", "123", "@alice")]
        [InlineData("http://mobile.twitter.com/bob_1/status/456?s=20", "456", "@bob_1")]
        [InlineData("https://twitter.com/alice", "", "")]
        [InlineData("https://example.com/alice/status/123", "", "")]
        [InlineData("", "", "")]
        public void ReplyUrl_StatusAndUserOnlyFromTweetUrls(string url, string statusId, string userId)
        {
            Assert.Equal(statusId, frmInReplyTo.GetStatusID(url));
            Assert.Equal(userId, frmInReplyTo.GetUSerID(url));
        }

        [Fact]
        public void ReplyDialog_OkGivesUrlStatusAndUser()
        {
            // Show rather than ShowDialog keeps the test thread free to press buttons; the using
            // disposes the form.
            using (var f = Show(new frmInReplyTo("https://www.twitter.com/alice/status/123")))
            {
                Click(f, "buttonOK");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                // OK passes the URL through unchanged, together with the parsed status id and
                // user.
                Assert.Equal(new[] { "https://www.twitter.com/alice/status/123", "123", "@alice" }, new[] { f.URL, f.StatusID, f.UserID });
            }
        }

        [Fact]
        public void SignIn_Twitter_WithThePinOfTheAuthorizePage()
        {
            // 呼び出し元と同じく "" で開く（既定はTwitter）
            using (var f = Show(new frmOAuth("")))
            {
                // GetURL fills textBoxAuthURL. The page at that URL shows the code named pin,
                // which must be in textBoxPin before OK exchanges it for a token.
                Click(f, "buttonGetURL");
                Find<TextBox>(f, "textBoxPin").Text = StandInPage.CodeOnPage(Find<TextBox>(f, "textBoxAuthURL").Text, "pin");
                Click(f, "buttonOK");

                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal("Twitter", f.InstanceName);
                Assert.NotEmpty(f.AccessToken.AccessToken);
                Assert.NotEmpty(f.AccessToken.AccessTokenSecret);
            }
        }

        [Fact]
        public void SignIn_Mastodon_TokenInTheSecretWorks()
        {
            using (var f = Show(new frmOAuth("Mastodon")))
            {
                // The instance is typed before GetURL, which builds the authorize URL for that
                // host; Mastodon's page shows a code named code.
                Find<TextBox>(f, "textBoxInstance").Text = "localhost:5443";
                Click(f, "buttonGetURL");
                Find<TextBox>(f, "textBoxPin").Text = StandInPage.CodeOnPage(Find<TextBox>(f, "textBoxAuthURL").Text, "code");
                Click(f, "buttonOK");

                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal("localhost:5443", f.InstanceName);
                // シークレットのトークンで本人の情報が取れる（無効なら 401 で例外）
                var web = new WebClient();
                // For Mastodon the secret field holds the bearer token. WebClient throws on a 401,
                // which fails the test.
                web.Headers["Authorization"] = "Bearer " + f.AccessToken.AccessTokenSecret;
                Assert.Contains("\"username\"", web.DownloadString("https://localhost:5443/api/v1/accounts/verify_credentials"));
            }
        }

        [Theory]
        [InlineData("PPP", "")]
        [InlineData("TEGAKI", "del-key")]
        public void SignIn_Board_UrlPasswordUserAndDeleteKey(string service, string deleteKey)
        {
            using (var f = Show(new frmOAuth("")))
            {
                // Board services make no network call on OK. InstanceName becomes service plus ":"
                // plus board name, AccessToken holds the board URL and AccessTokenSecret holds the
                // password. The delete key is kept only for TEGAKI; PPP returns "" although the
                // box was filled.
                Find<ComboBox>(f, "comboBoxService").SelectedItem = service;
                Find<TextBox>(f, "textBoxBoardName").Text = "oekaki";
                Find<TextBox>(f, "textBoxBoardURL").Text = "https://localhost:5443/board/oekaki";
                Find<TextBox>(f, "textBoxPassword").Text = "oekaki-pass";
                Find<TextBox>(f, "textBoxUserName").Text = "tester";
                Find<TextBox>(f, "textBoxDeleteKey").Text = "del-key";
                Click(f, "buttonOK");

                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(new[] { service + ":oekaki", "tester", "https://localhost:5443/board/oekaki", "oekaki-pass", deleteKey },
                    new[] { f.InstanceName, f.ScreenName, f.AccessToken.AccessToken, f.AccessToken.AccessTokenSecret, f.DeleteKey });
            }
        }

        [Fact]
        public void Refused_MessageAndTheDialogStaysOpen()
        {
            using (var f = Show(new frmOAuth("")))
            {
                // PIN が空
                Click(f, "buttonGetURL");
                // All three steps run on the same form, so each starts from the state the previous
                // one left. An empty PIN and empty board fields give a 確認 box, while a wrong PIN
                // gives エラー.
                Assert.Equal(new[] { "確認" }, Click(f, "buttonOK"));
                // PIN が違う
                Find<TextBox>(f, "textBoxPin").Text = "0000000";
                Assert.Equal(new[] { "エラー" }, Click(f, "buttonOK"));
                // 掲示板の項目が空
                Find<ComboBox>(f, "comboBoxService").SelectedItem = "PPP";
                Find<TextBox>(f, "textBoxBoardURL").Text = "https://localhost:5443/board/oekaki";
                Assert.Equal(new[] { "確認" }, Click(f, "buttonOK"));
                // None means no refusal closed the form.
                Assert.Equal(DialogResult.None, f.DialogResult);
            }
            using (var f = Show(new frmInReplyTo("https://twitter.com/alice")))
            {
                // A URL without a status part is refused with an エラー box.
                Assert.Equal(new[] { "エラー" }, Click(f, "buttonOK"));
                Assert.Equal(DialogResult.None, f.DialogResult);
            }
        }

        private static T Show<T>(T f) where T : Form
        {
            f.Show();
            return f;
        }

        /// <summary>
        /// Mono の WindowsFormsSynchronizationContext は非同期の続きを、最初にそれを作ったスレッドへ送る。
        /// 続きをテストのスレッドで動かすため、送られた続きは Click の待ち合わせの中で実行する
        /// </summary>
        private sealed class TestThreadContext : SynchronizationContext
        {
            /// <summary>
            /// Post only queues the callback; it runs when Click drains the queue on the test
            /// thread.
            /// </summary>
            public readonly ConcurrentQueue<Action> Posted = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                this.Posted.Enqueue(() => d(state));
            }
        }

        /// <summary>
        /// One instance is shared by all tests, and its queue is emptied inside each Click.
        /// </summary>
        private static readonly TestThreadContext context = new TestThreadContext();

        private static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested controls too; indexing [0] throws if no control has that name.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// ボタンを押し、ハンドラーが終わって（ボタンが押せる状態に戻って）から返る。
        /// その間に出たメッセージボックスは閉じ、そのタイトルを返す（Monoではメッセージボックスも OpenForms に入る）
        /// </summary>
        private static List<string> Click(Form f, string name)
        {
            var captions = new List<string>();
            // A Windows Forms timer ticks from the message loop, so this runs only during the
            // DoEvents calls below. It closes every open form except f, recording each caption.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because Close changes OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            var button = Find<Button>(f, name);
            // Installed before the click, so awaits inside the handler capture this context and
            // post their continuations to the queue.
            SynchronizationContext.SetSynchronizationContext(context);
            button.PerformClick();
            // Up to 20 seconds of draining continuations, pumping messages and sleeping 10 ms. The
            // do-while runs at least one pass, and the loop ends once the button is enabled again.
            var until = DateTime.Now.AddSeconds(20);
            do
            {
                Action posted;
                while (context.Posted.TryDequeue(out posted))
                {
                    posted();
                }
                Application.DoEvents();
                Thread.Sleep(10);
            } while (!button.Enabled && DateTime.Now < until);
            // Stops the timer so it cannot close forms after Click returns.
            timer.Dispose();
            return captions;
        }
    }
}
