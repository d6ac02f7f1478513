/*
 * A tweet-compose dialog: the caller builds it with the last posting account's name and an
 * optional reply URL, shows it, and on OK reads the text, account, footer flag, sensitivity value
 * and reply status ID from its public members. On load it awaits ReadUserSetting, which rebuilds a
 * row of account icons from setting.json under the roaming application data folder, refreshes each
 * account from its service, and selects the remembered or first account. Selecting an account
 * raises OnChangeActiveuser, whose handler sets maxCount and enables or disables the reply button;
 * getTweetCount turns maxCount, the text, the tag and any URLs into the remaining-character figure
 * shown in labelLength.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Common;
using twitter_text;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TegakiDat
{
    public partial class frmPost : Form
    {
        /// <summary>
        /// Character limit used by getTweetCount; userIcons_OnChangeActiveuser sets it to 140 for a
        /// Twitter or blank instance and to 500 for any other.
        /// </summary>
        private int maxCount = 140;
        /// <summary>
        /// The leading space separates the tag from the user's text; its full length of 11 is
        /// charged against the limit while the tag box is checked.
        /// </summary>
        private const string tag = " #tegaki_dt";
        /// <summary>
        /// Matched against UserName in ReadUserSetting to reselect the account; an empty value
        /// makes the first account the selection.
        /// </summary>
        string _lastPostUser = "";


        /// <summary>
        /// ツイート
        /// </summary>
        public string ResultTweet = "";

        /// <summary>
        /// 利用者情報
        /// </summary>
        public UserSetting ResultUser = null;

        /// <summary>
        /// Set in buttonOK_Click to "false", "true" or "" from the three zoning radio buttons.
        /// </summary>
        public string ResultPossiblySensitive { get; set; }

        /// <summary>
        /// フッターをつけるか
        /// </summary>
        public bool ResultAddBar = false;

        /// <summary>
        /// Reply state: an empty _inReplyToID means the post is not a reply; the URL is handed back
        /// to frmInReplyTo when the reply button is pressed.
        /// </summary>
        private string _inReplyToURL = "";
        private string _inReplyToID = "";
        private string _inReplyToUserID = "";

        /// <summary>
        /// Replaced by every ReadUserSetting call and null until the first one runs from the Load
        /// handler.
        /// </summary>
        private userIconBoxList userIcons = null;

        public frmPost(string lastPostUser,string ReplyURL = "")
        {
            InitializeComponent();

            // Fills labelLength for the empty box: with the tag checked by default, 140 - 23 - 0 -
            // 11 = 106.
            getTweetCount();
            _lastPostUser = lastPostUser;

            // The URL is stored even when no status ID can be parsed from it, but then the text is
            // not prefilled with the user ID.
            if (ReplyURL != "")
            {
                _inReplyToID = frmInReplyTo.GetStatusID(ReplyURL);
                if (_inReplyToID != "")
                {
                    _inReplyToUserID = frmInReplyTo.GetUSerID(ReplyURL);
                    textBoxTweet.Text = _inReplyToUserID + " ";
                }
                _inReplyToURL = ReplyURL;
            }
        }
        
        /// <summary>
        /// タグを付けるか
        /// </summary>
        public bool IsAddTag
        {
            get { return checkBoxAddTag.Checked; }
            set { checkBoxAddTag.Checked = value; }
        }

        /// <summary>
        /// フッターを付けるか
        /// </summary>
        public bool IsAddFooter
        {
            get { return checkBoxAddFooter.Checked; }
            set { checkBoxAddFooter.Checked = value; }
        }
        /// <summary>
        /// Returns characters left and writes it to labelLength. The media allowance of 23 is
        /// always subtracted; each URL longer than its counted length gives back the excess.
        /// Example: a 10-character text with the tag checked gives 140 - 23 - 10 - 11 = 96; a
        /// 40-character http URL inside it is counted as 22, returning 18.
        /// </summary>
        private int getTweetCount()
        {
            int URL_LENGTH = 22;
            int MEDIA_URL_LENGTH = 23;

            string text = textBoxTweet.Text;
            int remainingCharacters = this.maxCount - MEDIA_URL_LENGTH - text.Length;

            if (checkBoxAddTag.Checked)
                remainingCharacters -= tag.Length;

            var urls = extractor.extractURLs(text);
            if (urls != null && urls.Count > 0)
            {
                foreach (var url in urls)
                {
                    int urlLength = url.Length;
                    int lengthTemp = URL_LENGTH;

                    if (Regex.IsMatch(url, @"https://.*?"))
                    {
                        lengthTemp = MEDIA_URL_LENGTH;
                    }
                    if (urlLength > lengthTemp)
                    {
                        remainingCharacters += urlLength - lengthTemp;
                    }
                }
            }

            labelLength.Text = remainingCharacters.ToString();
            return remainingCharacters;
        }

        /// <summary>
        /// Red marks an over-limit text; the check itself is repeated when OK is pressed.
        /// </summary>
        private void textBoxTweet_TextChanged(object sender, EventArgs e)
        {
            if (getTweetCount() < 0 )
            {
                labelLength.ForeColor = Color.Red;
            }
            else
            {
                labelLength.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Checks run in order, length then account, and each failure returns with the dialog still
        /// open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (getTweetCount() < 0 )
            {
                MessageBox.Show(this, "最大文字数を超えています", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            ResultUser = userIcons.GetActiveUser();
            if (ResultUser == null)
            {
                MessageBox.Show(this, "投稿するユーザーアカウントを選択してください", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // 投稿内容
            if (checkBoxAddTag.Checked)
            {
                ResultTweet = textBoxTweet.Text + tag;
            }
            else
            {
                ResultTweet = textBoxTweet.Text;
            }

            // フッターバー
            ResultAddBar = checkBoxAddFooter.Checked;

            // ゾーニング
            if( radioButtonPossiblySensitiveFalse.Checked )
            {
                ResultPossiblySensitive = "false";
            }
            else if (radioButtonPossiblySensitiveTrue.Checked)
            {
                ResultPossiblySensitive = "true"; 
            }
            else
            {
                ResultPossiblySensitive = "";
            }

            // The post stays a reply only while the text still starts with the reply user.
            if(_inReplyToID != "")
            {
                if (textBoxTweet.Text.IndexOf(_inReplyToUserID) != 0)
                {
                    this._inReplyToID = "";
                }
            }

            // Setting DialogResult is what tells the ShowDialog caller to read the Result fields.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Toggling the tag changes the count by the tag's length, so the label is recomputed.
        /// </summary>
        private void checkBoxTag_CheckedChanged(object sender, EventArgs e)
        {
            getTweetCount();
        }

        /// <summary>
        /// Account loading is awaited first, so the caret move and the first-account selection
        /// below run against the rebuilt icon list. The first account is chosen only when no
        /// remembered account was selected.
        /// </summary>
        private async void frmPost_Load(object sender, EventArgs e)
        {
            await ReadUserSetting();

            if (textBoxTweet.Text.Length > 0)
            {
                // Puts the caret after any prefilled reply user ID so typing continues after it.
                textBoxTweet.SelectionStart = textBoxTweet.Text.Length;
                textBoxTweet.SelectionLength = 0;
            }
            if (this.userIcons.Count > 0 && userIcons.GetActiveUser() == null)
            {
                userIcons.SetActiveUser(this.userIcons[0].UserInfo.UserID);
            }
        }

        /// <summary>
        /// Icon row that keeps at most one icon active and raises OnChangeActiveuser when the
        /// selection changes. The hiding Add attaches the click handler, so icons must be added
        /// through this type, not through a List&lt;userIconBox&gt; reference.
        /// </summary>
        private class userIconBoxList : List<userIconBox>, IDisposable
        {
            public delegate void ChangeActiveUser(UserSetting user);
            public event ChangeActiveUser OnChangeActiveuser;

            public new void Add(userIconBox item)
            {
                item.Click += new EventHandler(item_Click);
                base.Add(item);
            }


            /// <summary>
            /// The clicked icon becomes active and every other icon inactive; the event passes the
            /// clicked icon's account.
            /// </summary>
            private void item_Click(object sender, EventArgs e)
            {
                foreach (userIconBox icon in this)
                {
                    if(icon == sender)
                    {
                        icon.Active = true;
                        if (this.OnChangeActiveuser != null)
                        {
                            this.OnChangeActiveuser(icon.UserInfo);
                        }
                    }
                    else
                    {
                        icon.Active = false;
                    }
                }
            }
            /// <summary>
            /// Returns the first active icon's account, or null when none is active.
            /// </summary>
            public UserSetting GetActiveUser()
            {
                foreach (userIconBox icon in this)
                {
                    if (icon.Active)
                    {
                        return icon.UserInfo;
                    }
                }
                return null;
            }

            /// <summary>
            /// Activates icons whose UserID matches and deactivates the rest; with no match every
            /// icon ends inactive and no event is raised. This overload passes the argument object
            /// to the event.
            /// </summary>
            public void SetActiveUser(UserSetting user)
            {
                foreach (userIconBox icon in this)
                {
                    if (icon.UserInfo.UserID == user.UserID)
                    {
                        icon.Active = true;
                        if (this.OnChangeActiveuser != null)
                        {
                            this.OnChangeActiveuser(user);
                        }
                    }
                    else
                    {
                        icon.Active = false;
                    }
                }
            }
            /// <summary>
            /// Same matching as the overload above, but the event receives the icon's own UserInfo.
            /// </summary>
            public void SetActiveUser(string userId)
            {
                foreach (userIconBox icon in this)
                {
                    if (icon.UserInfo.UserID == userId)
                    {
                        icon.Active = true;
                        if (this.OnChangeActiveuser != null)
                        {
                            this.OnChangeActiveuser(icon.UserInfo);
                        }
                    }
                    else
                    {
                        icon.Active = false;
                    }
                }
            }
            /// <summary>
            /// Images are detached before their bitmaps are disposed so no box keeps a disposed
            /// image; the boxes are then removed from their parent form. The list itself is not
            /// emptied, so ReadUserSetting calls Clear next.
            /// </summary>
            public void Dispose()
            {
                foreach (userIconBox icon in this)
                {
                    icon.Image = null;

                    if (icon.ActiveIcon != null) icon.ActiveIcon.Dispose();
                    if (icon.DeActiveIcon != null) icon.DeActiveIcon.Dispose();
                }

                for (int i = 0; i < this.Count; i++)
                {
                    this[i].Parent.Controls.Remove(this[i]);
                    this[i].Dispose();
                }
            }
        }
        /// <summary>
        /// Account icon that shows the bordered colour bitmap while active or hovered and the grey
        /// bitmap otherwise.
        /// </summary>
        private class userIconBox : PictureBox
        {
            private bool _active = false;
            public Bitmap _activeIcon = null;
            public Bitmap DeActiveIcon = null;
            public UserSetting UserInfo = null;

            public Bitmap ActiveIcon
            {
                get
                { 
                    return _activeIcon;
                }
                set
                {
                    // The border is drawn onto the assigned bitmap itself; the rectangle ends at
                    // Width - 1 and Height - 1 so its last pixel row and column fall inside the
                    // image.
                    this._activeIcon = value;
                    if (value != null )
                    {
                        using (var g = Graphics.FromImage(this._activeIcon))
                        {
                            g.DrawRectangle(Pens.OrangeRed, new Rectangle(0, 0, this._activeIcon.Width - 1, this._activeIcon.Height - 1));
                        }
                    }
                }
            }

            public bool Active
            {
                get
                {
                    return this._active;
                }
                set
                {
                    this._active = value;
                    if (this._active)
                    {
                        this.Image = this.ActiveIcon;
                    }else
                    {
                        this.Image = this.DeActiveIcon;
                    }
                }
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                // Hover previews the colour icon only on inactive icons; the active one already
                // shows it.
                if (this.Active == false) this.Image = this.ActiveIcon;
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                if (this.Active == false) this.Image = this.DeActiveIcon;
            }

        }

        /// <summary>
        /// Rebuilds the account icons from the settings file, refreshing each account online, then
        /// restores the selection. With no settings file the list stays empty and the add button
        /// keeps its designer position.
        /// </summary>
        private async Task ReadUserSetting()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (this.userIcons != null)
            {
                // The old icons are disposed and removed from the form before the new list
                // replaces them, so reloads don't stack controls.
                this.userIcons.Dispose();
                this.userIcons.Clear();
                this.userIcons = null;
            }

            this.userIcons = new userIconBoxList();
            this.userIcons.OnChangeActiveuser += userIcons_OnChangeActiveuser;
            
            
            string appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");

            string filePath = Path.Combine(appPath, "setting.json");
            if (File.Exists(filePath))
            {
                Setting setting = Common.JsonUtility.JsonFileRead<Setting>(filePath);

                int i = 0;
                // A file with no Users entry is treated as having no accounts.
                if (setting.Users == null) setting.Users = new List<UserSetting>();
                foreach (UserSetting user in setting.Users)
                {
                    userIconBox ub = new userIconBox();
                    ub.Parent = this;
                    // Icons step 45 pixels apart from the placeholder: at 12, 57, 102 for i = 0,
                    // 1, 2.
                    ub.Left = this.pictureBoxUserIcon.Left + (this.pictureBoxUserIcon.Width + 5) * i++;
                    
                    ub.Top = this.pictureBoxUserIcon.Top;
                    ub.SizeMode = PictureBoxSizeMode.StretchImage;
                    ub.BorderStyle = BorderStyle.FixedSingle;
                    ub.Width = 40;
                    ub.Height = 40;
                    ub.Show();
                    ub.Cursor = Cursors.Hand;
                    // The icon path is built from the UserID as stored, before the refresh below.
                    string iconPath = Path.Combine(appPath, user.UserID);

                    try
                    {
                        // Accounts with this instance name skip the online refresh.
                        if (user.InstanceName != "PPP")
                        {
                            UserSetting us = await SNSServiceUtility.GetUserData(user.InstanceName, user.AccessToken, user.AccessTokenSecret);
                            SNSServiceUtility.SaveWebImage(us.ImageUrl, Path.Combine(appPath, us.UserID));
                            user.UserName = us.UserName;
                            user.UserID = us.UserID;
                        }
                    }
                    catch { }

                    ub.UserInfo = user;

                    if (File.Exists(iconPath))
                    {
                        try
                        {
                            using (var icon = new Bitmap(iconPath))
                            {
                                // The colour icon is a 40x40 copy; the grey one keeps the source
                                // size and StretchImage scales it to the box.
                                ub.ActiveIcon = new Bitmap(icon, new Size(this.pictureBoxUserIcon.Width, this.pictureBoxUserIcon.Height));

                                ub.DeActiveIcon = (Bitmap)CreateGrayscaleImage(icon);
                            }
                            // Icons start grey; the selection step below activates one.
                            ub.Image = ub.DeActiveIcon;
                        }
                        catch { }
                    }

                    // MouseDown handles the right-click removal menu; left clicks go through the
                    // Click handler added by userIconBoxList.Add.
                    ub.MouseDown += p_MouseDown;
                    this.userIcons.Add(ub);
                }
                // The add button takes the next slot only while fewer than 5 accounts exist: with
                // 4 accounts it sits at 12 + 45 * 4 = 192.
                if (this.userIcons.Count < 5)
                {
                    this.pictureBoxAccountAdd.Visible = true;
                    this.pictureBoxAccountAdd.Left = this.pictureBoxUserIcon.Left + (this.pictureBoxUserIcon.Width + 5) * i++;
                }
                else
                {
                    this.pictureBoxAccountAdd.Visible = false;
                }
                if (this.userIcons.Count > 0)
                {
                    // With no remembered user, the first account is selected. Otherwise selection
                    // goes by the remembered user name; if no name matches, every icon stays
                    // inactive.
                    var last = this.userIcons.Find(icon => icon.UserInfo.UserName == this._lastPostUser);
                    if(this._lastPostUser == "")
                        userIcons.SetActiveUser(this.userIcons[0].UserInfo);
                    else if (last != null)
                        userIcons.SetActiveUser(last.UserInfo);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs on each selection change. The label shows instance@name; the limit and reply button
        /// follow the instance, while the remaining-count label is not recomputed here.
        /// </summary>
        private void userIcons_OnChangeActiveuser(UserSetting user)
        {
            this.labelUserID.Text = user.InstanceName + "@" + user.UserName;
            if (user.InstanceName == null || user.InstanceName == "" || user.InstanceName == "Twitter")
            {
                this.maxCount = 140;
                this.buttonInReplyTo.Enabled = true;
            }
            else
            {
                this.maxCount = 500;
                this.buttonInReplyTo.Enabled = false;
            }
        }

        private void p_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-click only; with a single account the menu is not offered, so the last account
            // can't be removed this way.
            if (e.Button == (e.Button & MouseButtons.Right))
            {
                if (this.userIcons.Count <= 1) return;

                this.userIcons.SetActiveUser(((userIconBox)sender).UserInfo.UserID);
                // The clicked icon is kept in Tag for menuUserDelete_Click to read.
                contextMenuStrip1.Tag = sender;
                this.contextMenuStrip1.Show(((userIconBox)sender).PointToScreen(e.Location));
                this.labelUserID.Text = ((userIconBox)sender).UserInfo.InstanceName + "@" + ((userIconBox)sender).UserInfo.UserName;
            }
        }


        /// <summary>
        /// Returns a new bitmap the size of the source in which each RGB channel becomes 0.299R +
        /// 0.587G + 0.114B and alpha is unchanged; pure red (255, 0, 0) becomes grey 76.
        /// </summary>
        public static Image CreateGrayscaleImage(Image img)
        {
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            Graphics g = Graphics.FromImage(bmp);
            ColorMatrix cm = new ColorMatrix(new float[][]
            { 
                new float[]{0.299f, 0.299f, 0.299f, 0, 0},
                new float[]{0.587f, 0.587f, 0.587f, 0, 0},
                new float[]{0.114f, 0.114f, 0.114f, 0, 0},
                new float[]{     0,      0,      0, 1, 0},
                new float[]{     0,      0,      0, 0, 1}
            });
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cm);
            g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height),
                0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            g.Dispose();
            ia.Dispose();
            return bmp;
        }


        /// <summary>
        /// OK is disabled during authorisation and reload; a null user means authorisation gave no
        /// account and the row is left as it was.
        /// </summary>
        private async void pictureBoxAccountAdd_Click(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = false;
            UserSetting user = await SNSServiceUtility.Oauth(this);
            if (user != null)
            {
                await ReadUserSetting();
                this.userIcons.SetActiveUser(user);
            }
            this.buttonOK.Enabled = true;
        }

        /// <summary>
        /// Confirms removal (Cancel is the default button), deletes the matching UserID from a
        /// fresh read of the settings file, writes it back and rebuilds the icon row.
        /// </summary>
        private async void menuUserDelete_Click(object sender, EventArgs e)
        {
            if (contextMenuStrip1.Tag == null) return;

            UserSetting us = ((userIconBox)contextMenuStrip1.Tag).UserInfo;

            if (MessageBox.Show(this, 
                            string.Format("{0}をアカウント一覧から削除してよろしいですか？", us.UserName),
                            "確認", 
                            System.Windows.Forms.MessageBoxButtons.OKCancel,
                            System.Windows.Forms.MessageBoxIcon.Question,
                            System.Windows.Forms.MessageBoxDefaultButton.Button2
                            ) == DialogResult.Cancel) return;

            this.buttonOK.Enabled = false;

            string appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");
            string filePath = Path.Combine(appPath, "setting.json");
            if (File.Exists(filePath))
            {
                Setting wkSetting = Common.JsonUtility.JsonFileRead<Setting>(filePath);
                UserSetting wkUser = null;
                foreach (UserSetting user in wkSetting.Users)
                {
                    if (user.UserID == us.UserID)
                    {
                        wkUser = user;
                    }
                }
                if (wkUser != null)
                {
                    wkSetting.Users.Remove(wkUser);
                }
                Common.JsonUtility.JsonFileWrite<Setting>(wkSetting, filePath);
                await ReadUserSetting();
                this.buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// Read by the caller after OK; an empty value means the post is not a reply.
        /// </summary>
        public String InReplyToStatusID
        {
            get { return _inReplyToID; }
            set { _inReplyToID = value; }
        }
        /// <summary>
        /// On OK the chosen reply target replaces the stored one and its user ID plus a space is
        /// prefixed to the current text; an older prefix is not removed.
        /// </summary>
        private void buttonInReplyTo_Click(object sender, EventArgs e)
        {
            frmInReplyTo frm = new frmInReplyTo(this._inReplyToURL);

            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                _inReplyToURL = frm.URL;
                _inReplyToID = frm.StatusID;
                _inReplyToUserID = frm.UserID;

               this.textBoxTweet.Text = frm.UserID + " " + this.textBoxTweet.Text;
            }
            frm.Dispose();


        }
    }
}
