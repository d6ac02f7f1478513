/*
 * Runs the main drawing window. The constructor sizes a canvas from the saved orientation,
 * handedness and zoom, then connects a stylus to two renderers: a brush that draws on one layer
 * and a cursor that draws on another. Form1_Load then restores colour sets, settings and the
 * backup image. Stylus events arrive off the UI thread and reach controls through Invoke, while
 * buttons, shortcut keys and menus change pen colour, size, colour sets, undo and orientation. The
 * send button renders the image with an optional footer and posts it to Twitter, a Mastodon
 * instance or a PPP/TEGAKI service. SaveSettingsAndLastImage writes state on exit, before each
 * post, after repeated undo and on a five-minute timer when backups are on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using ZendeZa;
using Common;
using MastodonLib;
using OAuth;

namespace TegakiDat
{
    public partial class frmMain : Form
    {
        private CanvasRender _db; //描画先
        private bool _isLastSave; //最後に書いた画像を保存するか
        private bool _isSaveLocalCopy; //ローカルに最後の画像を保存するか
        /// <summary>
        /// Loaded from the setting; when true, the Ctrl sub-tool down and move handlers leave the
        /// canvas where it is.
        /// </summary>
        private bool _disableCanvasMover;

        private PenRender _brushRender = new PenRender(); //ペン描画用
        private CursorRender _cursorRender = new CursorRender(); //ペン描画用

        /// <summary>
        /// Remembered pen sizes for colour slots A and B. The track bar writes the active slot on
        /// every change, and the radio buttons load it back when a slot is chosen.
        /// </summary>
        private int _penSizeA = 2;
        private int _penSizeB = 10;


        /// <summary>
        /// Created in OnCreateControl, so WndProc checks for null because messages arrive before
        /// that.
        /// </summary>
        private Common.SystemMenuExtra _sme;

        /// <summary>
        /// Stylus point where a Ctrl drag began; each move passes the total offset from it to
        /// MoveCanvas.
        /// </summary>
        private Point _canvasMoveOrigin;
        /// <summary>
        /// Reply target and account name passed to the post dialog. The command line sets them and
        /// each post updates the account; a successful post empties the reply URL.
        /// </summary>
        private string _replyURL = "";
        private string _lastPostUser = "";
        private bool _isShowExitDialog = true;
        private bool _isAddTag = true;
        private bool _isAddFooter = true;
        private string _footerBarText = "%date% from %username%";
        private Point _lastPoint=new Point();
        private Size _lastSize=new Size();
        /// <summary>
        /// Set by the orientation menu items, so FormClosing skips the exit prompt and starts a new
        /// instance after saving.
        /// </summary>
        private bool rebootExit=false;
        /// <summary>
        /// Check code for the backup image, read from the setting. readLastImage restores tmp.dat
        /// only when this equals the file length times three plus 27.
        /// </summary>
        private string _code = "";

        /// <summary>
        /// Time of the last full clear or colour-set change; the %worktime% footer placeholder
        /// counts minutes from it.
        /// </summary>
        private DateTime _prevClearTime = DateTime.Now;
        private DateTime _alertStartTime = DateTime.Now;
        private DateTime _alertTime = DateTime.Now;
        /// <summary>
        /// Display zoom applied to the canvas size, the layout and both renderers. It stays 1
        /// unless high-DPI mode or /zoom changes it.
        /// </summary>
        private float _dpiD=1;

        /// <summary>
        /// Colour set chosen from the menu; when set, its colours are written as ForeColor and
        /// BackColor of the setting.
        /// </summary>
        private ColorStyleItem _lastColorSet=null;

        /// <summary>
        /// True while the mouse button is held on the snapshot shown during Space, so mouse moves
        /// drag the whole window.
        /// </summary>
        private bool _canvasMover = false;
        private Point _canvasMoverOrigin = new Point();

        /// <summary>
        /// Builds the layout from the saved setting before the form is shown. Zoom, orientation and
        /// handedness decide every size, and then the canvas, both renderers and the stylus are
        /// wired together.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();


            var isLefty = false;
           
            int d_width = 640;
            int d_height = 480;


            try
            {
                // A damaged setting file leads to the catch below. It deletes the file and keeps
                // the defaults of 640 by 480, zoom 1 and right-handed.
                var setting = Setting.ReadSetting();

                if (setting.UseHighDPIMode==true)
                {
                    // HighDPIX of 0 means automatic: a primary screen narrower than 1600 or
                    // shorter than 1080 gets 1.5, and any larger one gets 2.
                    if (setting.HighDPIX == 0)
                    {
                        var bounds = Screen.PrimaryScreen.Bounds;
                        if (bounds.Width < 1600 || bounds.Height < 1080)
                        {
                            _dpiD = 1.5f;
                        }
                        else
                        {
                            _dpiD = 2f;
                        }
                    }
                    else
                    {
                        _dpiD = setting.HighDPIX;
                    }
                }
                isLefty = setting.isLefty;
                // Portrait swaps the base canvas to 480 wide by 640 high.
                if (setting.isPortlate == true)
                {
                    d_width = 480;
                    d_height = 640;
                }
            }
            catch
            {
                MessageBox.Show(this, "設定ファイルが破損しました。\n" +
                    "大変申し訳ございませんが再設定をお願いします。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Setting.DeleteSetting();
            }

            var zoom = new Common.CommandLineParser().GetValue("/zoom");
            if (zoom != null)
            {
                try
                {
                    // The zoom factor is parsed here, before the canvas and renderers are built
                    // with it, and only integer values are accepted.
                    _dpiD = int.Parse(zoom);
                }
                catch { }
            }

            // The canvas is 24 pixels larger than the drawing size on each axis before zoom;
            // landscape at 1.5 gives 996 by 756.
            pictureBoxCanvas.Width = (int)((d_width + 24) * _dpiD);
            pictureBoxCanvas.Height = (int)((d_height + 24) * _dpiD);

            // The panel ends exactly as tall as the canvas, and the send button is later placed
            // against its bottom.
            panelContoler.Height = (int)(panelContoler.Height * _dpiD);
            panelContoler.Height = pictureBoxCanvas.Height;

            // The window size adds fixed margins for borders, the status strip and the caption,
            // and that size becomes the minimum size.
            Width = pictureBoxCanvas.Width + panelContoler.Width + 29;
            Height = pictureBoxCanvas.Height + statusStrip1.Height + 49;
            pictureBoxCanvas.Top = 0;
            pictureBoxCanvas.Left = 0;
            panelContoler.Left = pictureBoxCanvas.Right + 2;
            panelContoler.Top = (int)(pictureBoxCanvas.Top * _dpiD);

            MinimumSize = this.Size;

            // Left-handed mode puts the control panel at the left and shifts the canvas to the
            // right of it.
            if (isLefty == true)
            {
                panelContoler.Left = pictureBoxCanvas.Left;
                pictureBoxCanvas.Left = panelContoler.Right + 2;
            }

            // The hidden snapshot box covers the canvas exactly, so swapping the two during Space
            // moves nothing on screen.
            pictureBoxMoveImage.Width = pictureBoxCanvas.Width;
            pictureBoxMoveImage.Height = pictureBoxCanvas.Height;
            pictureBoxMoveImage.Location = pictureBoxCanvas.Location;

            panelBase.Width = pictureBoxCanvas.Width + panelContoler.Width + 3;
            panelBase.Height = pictureBoxMoveImage.Top + pictureBoxMoveImage.Height - 2;
            panelBase.Top = (int)(5 * _dpiD);
            panelBase.Left = (int)(5 * _dpiD);

            // The designer leaves panelBase unanchored. An anchor is added only on an axis where
            // the panel does not fit, and frmMain_SizeChanged then centres or pins the panel on
            // that axis.
            if (panelBase.Width > ClientRectangle.Width)
            {
                panelBase.Anchor |= AnchorStyles.Left;
            }
            if ((panelBase.Height + statusStrip1.Height) > ClientRectangle.Height)
            {
                panelBase.Anchor |= AnchorStyles.Top;
            }
            buttonSend.Top = panelContoler.Height - buttonSend.Height - 15;

            _lastPoint = this.Location;

            // Default pen colours; readSetting and the command line may replace them in
            // Form1_Load.
            pictureBoxColorA.BackColor = Color.FromArgb(0x80, 0x00, 0x00);
            pictureBoxColorB.BackColor = Color.FromArgb(0xf0, 0xe0, 0xd6);

            // Layer 1 receives pen strokes and layer 0 the cursor overlay. Both renderers lock on
            // the canvas's LockObject, and the cursor renderer also reads layer 1 through
            // CanvasImage.
            _db = new CanvasRender(pictureBoxCanvas, _dpiD);

            _brushRender.TargetGraphics = _db.GetLayerGraphics(1);
            _brushRender.OnSubToolEvent += _brushRender_OnSubToolMove;
            _brushRender.OnSubToolDown += _brushRender_OnSubToolDown;
            _brushRender.OnUpdate += _brushRender_OnUpdate;
            _brushRender.OnUndoBuffer += _brushRender_OnUndoBuffer;
            _brushRender.LockObject = _db.LockObject;
            _brushRender.DpiZoomSize = _dpiD;
            _brushRender.PenSize = 2;

            
            _cursorRender.TargetGraphics = _db.GetLayerGraphics(0);
            _cursorRender.OnUpdate += _cursorRender_OnUpdate;
            _cursorRender.LockObject = _db.LockObject;
            _cursorRender.DpiZoomSize = _dpiD;
            _cursorRender.PenSize = 2;
            _cursorRender.OnPenReverse += _cursorRender_OnPenReverse;
            _cursorRender.CanvasImage = _db.Layers[1];

            _db.Refresh();

            // The stylus feeds the brush plugin before the cursor plugin, both synchronously,
            // using the DPI of the cursor layer's graphics.
            RealTimeStylus rts = new RealTimeStylus(
                this.pictureBoxCanvas);
            rts.SyncPluginCollection.Add(_brushRender);
            rts.SyncPluginCollection.Add(_cursorRender);
            rts.XDpi = (int)_cursorRender.TargetGraphics.DpiX;
            rts.YDpi = (int)_cursorRender.TargetGraphics.DpiY;


            var myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The title shows the first three parts of the assembly version.
            this.Text = "TEGAKI Draw and Tweet ver." + myAssembly.GetName().Version.ToString(3);
            toolStripAlert.Text = "";

        }

        /// <summary>
        /// Runs after the constructor. It creates the data folder, handles a first run, loads
        /// colour sets and applies the setting, then migrates old setting versions, applies the
        /// command line and finally restores the backup image.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {


            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            string filePath = Path.Combine(path, "setting.json");
            // A missing setting.json means a first run: account authorization starts, and on a
            // screen over 1980 by 1200 a hint about high-DPI mode is shown.
            if (!System.IO.File.Exists(filePath))
            {

                SNSServiceUtility.Oauth(this);

                //解像度による警告メッセージ
                System.Drawing.Rectangle bounds = Screen.PrimaryScreen.Bounds;
                if (bounds.Height>1200 && bounds.Width > 1980)
                {
                    MessageBox.Show(this,
                        "高解像度ディスプレイをお使いの場合、\n" +
                        "高dpiモードをおススメします。\n" +
                        "画面左下の「設定」から変更できます。"
                         ,"ヒント",
                         MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
            }


            try
            {
                // Colour set files are looked up relative to the working directory. colorset.txt
                // is created if missing, and every colorset_*.txt file adds further entries to the
                // menu.
                if (!System.IO.File.Exists("colorset.txt")) {
                    ColorStyleFileController.CreateNewFile("colorset.txt");  
                }

                var colorStyles = ColorStyleFileController.ReadFile("colorset.txt"); 
                foreach (var cs in colorStyles)
                {
                    this.AddColorStyle(cs); 
                }

                string[]fileArray= Directory.GetFiles(@".\", "colorset_*.txt"); 
                foreach (var file in fileArray)
                {
                    var colorStyles2 = ColorStyleFileController.ReadFile(file);
                    foreach (var cs in colorStyles2)
                    {
                        this.AddColorStyle(cs);
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("カラーセットの読み取りに失敗しました\r\n" + ex.Message );
            }


            Setting s;
            try
             {
                 // readSetting returns null when the file does not exist, which the migration
                 // block below checks for.
                 s=readSetting();
             }
             catch
             {
                 MessageBox.Show(this, "設定ファイルが破損しました。\n" +
                     "大変申し訳ございませんが再設定をお願いします。",
                     "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                 s = new Setting();

                 SNSServiceUtility.Oauth(this);
             }
                     

            // The dialog's custom colours start as the two current pen colours.
            colorDialog1.CustomColors = new int[]{
               System.Drawing.ColorTranslator.ToWin32( this.pictureBoxColorA.BackColor),
               System.Drawing.ColorTranslator.ToWin32( this.pictureBoxColorB.BackColor),
            };

            // Settings older than version 3 are migrated once and saved as version 3, so this
            // block does not run again.
            if (s != null && s.SettingVersion < 3)
            {
                if (s.SettingVersion < 2)
                {
                    string fileName = "colorset.txt";
                    // A version-1 setting whose saved colours differ from the defaults (#800000
                    // and the pale background) keeps them as a new entry in colorset.txt, and the
                    // menu is rebuilt from that file.
                    if (s.ForeColor != "#800000" || s.BackColor != System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(0xf0, 0xe0, 0xd6)))
                    {
                        var colorset = ColorStyleFileController.ReadFile(fileName);
                        colorset.Add(new ColorStyleItem("カラーセット", System.Drawing.ColorTranslator.FromHtml(s.ForeColor), System.Drawing.ColorTranslator.FromHtml(s.BackColor)));
                        ColorStyleFileController.WriteFile(fileName, colorset);
                        this.ClearColorSet(); 
                        foreach (var c in colorset)
                        {
                            this.AddColorStyle(c); 
                        }
                    }
                }


                if (s.SettingVersion < 3)
                {
                    s.showPostResult = true;
                }


                s.SettingVersion = 3;
                s.SaveSetting();
            }

            // The colour menu icon shows the footer colour and background now in effect.
            var currentColorSet = new ColorStyleItem("", _db.FooterBarColor, _db.BackColor);
            this.colorMenuRoot.Image = currentColorSet.GetColorImage();



            // Called after readSetting so that /fg and /bg override the saved colours.
            parseCommandLine();

            // The canvas is cleared with the final background colour before any backup image is
            // laid on it.
            _db.Clear();
            // With isLastSave, the previous canvas is restored and the five-minute backup timer
            // starts.
            if (this._isLastSave==true)
            {
               
                readLastImage();

                timerBackup.Enabled = true;
            }

            /*
             * 描画の強制更新をタイマーで実施
             */
            timer1.Enabled = true;

        }

        /// <summary>
        /// Called from the stylus thread when the pen is flipped; the radio button change and the
        /// pen size read are marshalled onto the UI thread with Invoke, which blocks until they
        /// finish. ReversePenIn selects colour B, any other value colour A.
        /// </summary>
        private int _cursorRender_OnPenReverse(object sender, PenReverseEventArgs e)
        {
            int ret = 0;
            this.Invoke((MethodInvoker)(() =>
            {
                if (e.NewStatus == PenReverseEventArgs.PenStatusTypes.ReversePenIn)
                {
                    this.radioColorB.Checked = true;
                }
                else
                {
                    this.radioColorA.Checked = true;
                }

                // Setting Checked first runs that radio's CheckedChanged handler, which loads the
                // slot's stored size into the track bar. The value returned is therefore the pen
                // size of the newly selected pen.
                ret = this.trackBarPenSize.Value;
            }));


            return ret;

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Adds a settings entry and a separator to the window's system menu; WndProc forwards
            // messages to it.
            _sme = new Common.SystemMenuExtra();
            _sme.AddSystemMenu(this, new string[] { "設定", "-" });
            _sme.OnMenuClick += _sme_OnMenuClick;
        }

        private void _sme_OnMenuClick(object sender, Common.SystemMenuExtra.MenuClickEventArgs e)
        {
            // Opens the settings dialog modally; its result is not checked and readSetting is not
            // called afterwards.
            var s = new frmSetting();
            s.ShowDialog(this);
            s.Dispose();

            return;
        }

        /// <summary>
        /// Reads /fg, /bg, /reply, /replyid and /from. A colour that fails to parse is ignored and
        /// the earlier colour stays.
        /// </summary>
        private void parseCommandLine()
        {
            var c = new Common.CommandLineParser();
            var fg = c.GetValue("/fg");
            if (fg != null)
            {
                try
                {
                    pictureBoxColorA.BackColor = System.Drawing.ColorTranslator.FromHtml(fg);
                    _brushRender.PenColor = pictureBoxColorA.BackColor;
                    _db.FooterBarColor = pictureBoxColorA.BackColor;
                }
                catch { }
            }
            var bg = c.GetValue("/bg");
            if (bg != null)
            {
                try
                {
                    pictureBoxColorB.BackColor = System.Drawing.ColorTranslator.FromHtml(bg);
                    _db.BackColor = pictureBoxColorB.BackColor;
                    // Clearing repaints the canvas in the new background.
                    _db.Clear();
                }
                catch { }
            }
            var reply = c.GetValue("/reply");
            if (reply != null)
            {
                _replyURL = reply;

            }
            var replyid = c.GetValue("/replyid"); //後勝ちなので注意
            if (replyid != null)
            {
                // The value must be a user and a status id separated by one comma. A leading @ on
                // the user is dropped, and the pair builds a status URL that replaces any /reply.
                var replyids = replyid.Split(',');
                if (replyids.Length == 2)
                {
                    if (replyids[0][0] == '@') replyids[0] = replyids[0].Substring(1);
                    _replyURL = string.Format("https://twitter.com/{0}/status/{1}", replyids[0], replyids[1]);
                }
            }

            var from = c.GetValue("/from"); //後勝ちなので注意
            if (from != null)
            {
                // A leading @ is dropped from the account name.
                if (from[0] == '@') from = from.Substring(1);
                _lastPostUser = from;
            }
        }


        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x0112 //WM_SYSCOMMAND
                && m.WParam.ToInt32() == 0xF100) //SC_KEYMENU
            {
                //Altキーやサブメニュー実行のキーが押された時は、                
                //Close、Maximized、Minimize、Restore以外のシステムメニューからのメッセージを                
                //破棄する。                
                return;
            }

            // Messages other than the keyboard menu go to the extra system menu first and then to
            // the base handler.
            if (this._sme != null)
                this._sme.WndProc(ref m);
            base.WndProc(ref m);


        }

        /// <summary>
        /// Redraws the whole canvas after the brush changes it.
        /// </summary>
        void _brushRender_OnUpdate(object sender)
        {
            _db.Refresh();
        }

        DateTime _lastUndoBuffering = DateTime.Now;
        /// <summary>
        /// Debounces undo snapshots: one is taken only if more than 300 ms passed since the
        /// previous request, and every request resets the clock. Requests at 0, 100, 200 and 600
        /// ms, after a pause, take snapshots at 0 and 600 only.
        /// </summary>
        void _brushRender_OnUndoBuffer()
        {
            if ((DateTime.Now - _lastUndoBuffering).TotalMilliseconds > 300)
            {
                _db.AddUndoBuffer();
            }
            _lastUndoBuffering = DateTime.Now;
        }

        /// <summary>
        /// Alt with the pen picks the colour under the point from the combined layers into the
        /// selected slot. Ctrl starts moving the canvas unless that is disabled.
        /// </summary>
        void _brushRender_OnSubToolDown(object sender, SubToolEventArgs e)
        {
            if (e.Type == SubEventType.Alt)
            {
                Color color;
                // A 1 by 1 crop at the pen point yields the single pixel to sample.
                using (var pick = _db.GetCombineImage(e.Point.X, e.Point.Y, 1, 1))
                {
                    color = pick.GetPixel(0, 0);
                }
                // This arrives on the stylus thread, so the controls are touched through Invoke.
                this.Invoke((MethodInvoker)(() =>
                {
                    if (this.radioColorA.Checked == true)
                    {
                        this.pictureBoxColorA.BackColor = color;
                    }
                    else
                    {
                        this.pictureBoxColorB.BackColor = color;
                    }
                }));
                // The brush colour is set directly on the stylus thread, outside the Invoke.
                _brushRender.PenColor = color;
            }
            else if (e.Type == SubEventType.Ctrl && _disableCanvasMover==false)
            {
                // The origin is kept so that later moves pass their offset from the start of the
                // drag.
                _canvasMoveOrigin = e.Point;
                _db.InitMoveCanvas();
            }
        }

        /// <summary>
        /// Continues the Alt colour pick while the pen moves, so the picked colour follows the pen.
        /// </summary>
        void _brushRender_OnSubToolMove(object sender, SubToolEventArgs e)
        {
            if (e.Type == SubEventType.Alt)
            {
                Color color;
                using (var pick = _db.GetCombineImage(e.Point.X, e.Point.Y, 1, 1))
                {
                    color = pick.GetPixel(0, 0);
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    if (this.radioColorA.Checked == true)
                    {
                        this.pictureBoxColorA.BackColor = color;
                    }
                    else
                    {
                        this.pictureBoxColorB.BackColor = color;
                    }
                }));
                _brushRender.PenColor = color;
            }
            else if (e.Type == SubEventType.Ctrl && _disableCanvasMover == false)
            {
                // The offset is the total since the down event, not per move: down at (100, 50)
                // and a move to (130, 40) call MoveCanvas(30, -10).
                _db.MoveCanvas(e.Point.X - _canvasMoveOrigin.X, e.Point.Y - _canvasMoveOrigin.Y);
            }

        }

        void _cursorRender_OnUpdate(object sender, UpdateEventArgs e)
        {
            // Only the rectangle the cursor touched is redrawn.
            _db.Refresh(e.RefreshArea.X, e.RefreshArea.Y, e.RefreshArea.Width, e.RefreshArea.Height);
        }
        /// <summary>
        /// Shortcut keys are handled here, before the focused control sees them. A handled key
        /// returns true and is consumed, and any other key goes to the base class. keyData includes
        /// modifiers, so only the exact combinations below match.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {



            if ((keyData == (Keys.Back | Keys.Alt))
                || (keyData == (Keys.Z | Keys.Control)))
            {
                buttonUndo.PerformClick();
            }
            else if (keyData == Keys.E)
            {
                radioColorB.Checked = true;
            }
            else if (keyData == Keys.P || keyData == Keys.B)
            {
                radioColorA.Checked = true;
            }
            else if (keyData == Keys.OemOpenBrackets)
            {
                // The bounds checks keep the value within the track bar's 1 to 30 range, since a
                // value outside it would throw. The ValueChanged handler then stores the new size
                // for the active slot.
                if (this.trackBarPenSize.Value > this.trackBarPenSize.Minimum)
                {
                    this.trackBarPenSize.Value--;
                }
            }
            else if (keyData == Keys.OemCloseBrackets)
            {
                if (this.trackBarPenSize.Value < this.trackBarPenSize.Maximum)
                {
                    this.trackBarPenSize.Value++;
                }
            }
            else if (keyData == Keys.X || keyData == Keys.OemSemicolon)
            {
                // X or semicolon toggles between the two pens.
                if (radioColorA.Checked == true)
                {
                    radioColorB.Checked = true;
                }
                else
                {
                    radioColorA.Checked = true;
                }
            }
            else if (keyData == Keys.Delete)
            {
                // Delete goes through the clear button, so the confirmation prompt still appears.
                this.buttonAllClear.PerformClick();
            }
           else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            return true;
        }
        /// <summary>
        /// Writes the canvas to tmp.dat in the data folder and returns its check code, the file
        /// length times three plus 27; a 10,000-byte file gives 30027.
        /// </summary>
        private int saveLastImage()
        {
            string fileName = Path.Combine(
                        Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet"),
                    "tmp.dat");
            _db.SaveWithOutResize(fileName);
            var fi = new System.IO.FileInfo(fileName);
            return (int)(fi.Length * 3 + 27);
        }
        private void readLastImage()
        {
            string fileName = Path.Combine(
                      Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet"),
                  "tmp.dat");
            // Nothing is restored when no code was saved or tmp.dat is absent. A code that does
            // not match the file length shows a warning instead.
            if (this._code != null && this._code != "" && System.IO.File.Exists(fileName))
            {
                int size = 0;
                if (int.TryParse(_code, out size) == false)
                {
                    size = 0;
                }
                if ((new System.IO.FileInfo(fileName).Length * 3 + 27) == size)
                {
                    try
                    {
                        var bmp = new Bitmap(fileName);
                        // The image is restored only when its width matches the current
                        // orientation at the current zoom: 640 or 480 times the zoom, so 960 for
                        // landscape at 1.5. Otherwise the canvas silently stays blank.
                        if (pictureBoxCanvas.Width > pictureBoxCanvas.Height)
                        {
                            if (bmp.Width == 640 * _dpiD)
                            {
                                _db.SetImage(bmp);
                            }
                        }
                        else
                        {
                            if (bmp.Width == 480 * _dpiD)
                            {
                                _db.SetImage(bmp);
                            }
                        }
                        // Disposing the bitmap right after SetImage also releases GDI+'s lock on
                        // tmp.dat.
                        bmp.Dispose();
                    }
                    catch
                    {
                        MessageBox.Show(this, "作業ファイルが壊れています。\n作業を復元できません。", "エラー",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(this, "作業ファイルが壊れています。\n作業を復元できません。", "エラー",
                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// Reads setting.json. With init true it also restores window bounds, colours and pens and
        /// migrates accounts. With init false, used after the settings dialog, it reapplies only
        /// the flags and render options. Returns null when the file is absent.
        /// </summary>
        private Setting readSetting(bool init=true)
        {
            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");
            string filePath = Path.Combine(path, "setting.json");
            if (System.IO.File.Exists(filePath))
            {
                var s = Common.JsonUtility.JsonFileRead<Setting>(filePath);
                // Zero stored values mean nothing was saved, so the window keeps the size and
                // position chosen in the constructor.
                if (s.lastHeight != 0 && s.lastWidth != 0 && init==true)
                {
                    this.Width = s.lastWidth;
                    this.Height = s.lastHeight;
                }
                if (s.lastY != 0 && s.lastX != 0 && init == true)
                {
                    this.Left = s.lastX;
                    this.Top = s.lastY;
                }
               

                // An older setting with one access token but no Users list is converted. The user
                // data is fetched synchronously, blocking until it returns, the avatar is saved
                // under the user id, and the file is rewritten.
                if(s.Users == null && init == true) {
                    if (s.AccessToken != null && s.AccessToken != "")
                    {
                        var userTask = SNSServiceUtility.GetUserData("Twitter", s.AccessToken, s.AccessTokenSecret);
                        userTask.Wait();
                        SNSServiceUtility.SaveWebImage(userTask.Result.ImageUrl, Path.Combine(path, userTask.Result.UserID));

                        s.Users = new List<UserSetting>();
                        s.Users.Add(userTask.Result);

                        Common.JsonUtility.JsonFileWrite<Setting>(s, filePath);

                    }
                }

                if (s.ForeColor != null && init==true)
                {
                    this.pictureBoxColorA.BackColor = System.Drawing.ColorTranslator.FromHtml(s.ForeColor);
                    _brushRender.PenColor = pictureBoxColorA.BackColor;
                    _db.FooterBarColor = pictureBoxColorA.BackColor;
                }
                if (s.BackColor != null && init == true)
                {
                    this.pictureBoxColorB.BackColor = System.Drawing.ColorTranslator.FromHtml(s.BackColor);
                    _db.BackColor = pictureBoxColorB.BackColor;
                }

                // Saved pens override the colour set: pen 1's colour and size apply at once, while
                // pen 2 sets only the swatch. Any failure, including a size outside the track
                // bar's range, resets the sizes to 2 and 10.
                if (s.isSavePen && init == true)
                {
                    try
                    {
                        this.pictureBoxColorA.BackColor = System.Drawing.ColorTranslator.FromHtml(s.Pen1Color);
                        _brushRender.PenColor = pictureBoxColorA.BackColor;
                        this.pictureBoxColorB.BackColor = System.Drawing.ColorTranslator.FromHtml(s.Pen2Color);
                        _penSizeA = s.Pen1Size;
                        _penSizeB = s.Pen2Size;

                        trackBarPenSize.Value = _penSizeA;


                    }
                    catch
                    {
                        _penSizeA = 2;
                        _penSizeB = 10;
                    }
                }

               
                
                
                // These are applied on every call, including after the settings dialog.
                _isShowExitDialog = s.isShowExitDialot;
                _isLastSave = s.isLastSave;
                _isSaveLocalCopy = s.isLocalCopy;
                _footerBarText = s.FooterText;
                _code = s.Code;
                _brushRender.DrawLogicVersion = s.RenderVersion;
                _cursorRender.DrawLogicVersion = s.RenderVersion;
                _cursorRender.UseOldCursor = s.UseOldCursor;
                _cursorRender.HideMode = s.CursorHideMode;

                _disableCanvasMover = s.disableCanvasMover;

                this.ToolStripItemPortlateMode.Checked = s.isPortlate;
                this.ToolStripItemWideMode.Checked = !s.isPortlate;

                // The five-minute backup timer also starts when local copies are enabled.
                if (_isSaveLocalCopy == true)
                {
                    timerBackup.Enabled = true;
                }

                return s;
            }
            return null;
        }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

    
        /*************************************************
         * ペン・消しゴム設定
         ************************************************/

        private void pictureBoxColorA_Click(object sender, EventArgs e)
        {
            // Checking the radio first makes slot A active, which sets the brush colour and size
            // through its CheckedChanged handler. The dialog then starts from the swatch's colour.
            this.radioColorA.Checked = true;
            colorDialog1.Color = this.pictureBoxColorA.BackColor;
            if (colorDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                var color = colorDialog1.Color;
                _brushRender.PenColor = color;
                this.pictureBoxColorA.BackColor = color;

                // Only on OK does the new colour reach the brush and swatch, and the slot's stored
                // size is loaded again.
                trackBarPenSize.Value = _penSizeA;
            }
        }
        private void pictureBoxColorB_Click(object sender, EventArgs e)
        {
            // Same sequence as the A swatch, for slot B.
            this.radioColorB.Checked = true;
            colorDialog1.Color = this.pictureBoxColorB.BackColor;
            if (colorDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                var color = colorDialog1.Color;
                _brushRender.PenColor = color;
                this.pictureBoxColorB.BackColor = color;
                trackBarPenSize.Value = _penSizeB;
            }

        }
        
        private void radioColorA_CheckedChanged(object sender, EventArgs e)
        {
            // Switching radios raises CheckedChanged on both buttons; the Checked test lets only
            // the newly selected one load its colour and size.
            if (this.radioColorA.Checked == true)
            {
                this._brushRender.PenColor = this.pictureBoxColorA.BackColor;
                this.trackBarPenSize.Value = _penSizeA;

            }
        }
        private void radioColorB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioColorB.Checked == true)
            {
                this._brushRender.PenColor = this.pictureBoxColorB.BackColor;
                this.trackBarPenSize.Value = _penSizeB;
            }
        }

        /*************************************************
         * 全消し
         ************************************************/
        private void buttonAllClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "全消ししてよろしいですか？", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
            {
                // A snapshot is taken before clearing so the clear can be undone, and the
                // work-time clock restarts.
                _db.AddUndoBuffer();
                _db.Clear();
                _prevClearTime = DateTime.Now;

            }
        }

        /// <summary>
        /// Posts the canvas. It saves state, makes sure an account exists and asks for the text and
        /// target account. It then renders the upload image with an optional footer, keeps an
        /// optional local copy and sends the image to the chosen service. The button stays disabled
        /// throughout, so a second post cannot start.
        /// </summary>
        private async void buttonSend_Click(object sender, EventArgs e)
        {

            this.buttonSend.Enabled = false;
            // State and the backup image are saved first; the setting is then read back from disk
            // for the footer and local-copy options.
            SaveSettingsAndLastImage();

            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");
            var filePath = Path.Combine(path, "setting.json");
            Setting s = null;
            if (System.IO.File.Exists(filePath))
            {
                s = Common.JsonUtility.JsonFileRead<Setting>(filePath);
            }

            // Without any stored account the authorization flow runs; a null result means it was
            // abandoned, and nothing is posted.
            if (s==null || s.Users == null || s.Users.Count == 0)
            {
                var us= await SNSServiceUtility.Oauth(this);
                if (us == null)
                {
                    this.buttonSend.Enabled = true;
                    return;
                }
            }

            var f = new frmPost(_lastPostUser, _replyURL);
            f.IsAddTag = _isAddTag;
            f.IsAddFooter = _isAddFooter;

            if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog's choices of account, tag and footer are kept for the next post.
                _lastPostUser = f.ResultUser.UserName;
                _isAddTag = f.IsAddTag;
                _isAddFooter = f.IsAddFooter;

                /*******************************/
                

                var token = new OAuth.Token(f.ResultUser.AccessToken, f.ResultUser.AccessTokenSecret);

                string filePath2 = Path.Combine(path, "uploadtmp.png");
                if (f.ResultAddBar == true)
                {
                    // Footer placeholders: %date% becomes yy-MM-dd HH:mm, and %username% depends
                    // on the service. %body% is the post text, and %worktime% is the whole minutes
                    // since the last clear, so 12.6 minutes gives 13 min.
                    string footer = "%date% by %username%";
                    if (s.FooterText != null)
                    {
                        footer = s.FooterText;
                    }
                    footer = footer.Replace("%date%", DateTime.Now.ToString("yy-MM-dd HH:mm"));

                    // An empty or Twitter instance name means Twitter and gives @name. A PPP: or
                    // TEGAKI: prefix uses the user id with a single leading @ and a trailing dot.
                    // Any other name is treated as a Mastodon instance and gives @name@instance.
                    if (f.ResultUser.InstanceName == null || f.ResultUser.InstanceName == "" || f.ResultUser.InstanceName == "Twitter")
                    {
                        footer = footer.Replace("%username%", "@" + this._lastPostUser);
                    }
                    else if (f.ResultUser.InstanceName.IndexOf("PPP:") == 0 || f.ResultUser.InstanceName.IndexOf("TEGAKI:") == 0)
                    {
                        string u = f.ResultUser.UserID;
                        if (u[0] != '@')
                        {
                            u = "@" + u;
                        }
                        footer = footer.Replace("%username%", u + " .");
                    }
                    else
                    {
                        footer = footer.Replace("%username%", "@" + this._lastPostUser + "@" + f.ResultUser.InstanceName);
                    }

                    footer = footer.Replace("%body%", f.ResultTweet);
                    footer = footer.Replace("%worktime%", string.Format("{0:0} min.", (DateTime.Now - _prevClearTime).TotalMinutes));
                    // Both branches write uploadtmp.png in the data folder, which the local copy
                    // and every posting path then use.
                    _db.Save(filePath2, true, footer, true);
                }
                else
                {
                    _db.Save(filePath2);
                }

                if (s.isLocalCopy)
                {
                    int count = 1;
                    // Local copies are named from the current second and saved in Pictures, or in
                    // LocalCopyPath when that folder exists. A name already taken gets (1), (2)
                    // and so on appended.
                    string _fileName = string.Format("TEGAKI_{0}.png",
                        DateTime.Now.ToString("yyMMdd_HHmmss"));
                    string basePath = System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.MyPictures);
                    if (s.LocalCopyPath != "" && Directory.Exists(s.LocalCopyPath))
                    {
                        basePath = s.LocalCopyPath;
                    }
                    string _docPath = Path.Combine(basePath, _fileName);
                    while (File.Exists(_docPath))
                    {
                        _fileName = string.Format("TEGAKI_{0}({1}).png",
                       DateTime.Now.ToString("yyMMdd_HHmmss"), count++);
                        _docPath = Path.Combine(basePath, _fileName);
                    }
                    try
                    {
                        // A failed copy only shows an error; posting still goes ahead.
                        File.Copy(filePath2, _docPath);
                    }
                    catch
                    {
                        MessageBox.Show(this, "ローカルコピーの保存に失敗しました！",
                             "確認", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
                /****************************/
                try
                {
                    string resultUrl = "";
                    Cursor.Current = Cursors.WaitCursor;
                    if (f.ResultUser.InstanceName == null || f.ResultUser.InstanceName == "" || f.ResultUser.InstanceName == "Twitter")
                    {
                        
                        // Twitter returns the new status id, from which the result URL is built
                        // with the last post user.
                        var id = TweetPoster.Send(f.ResultTweet, filePath2, token, f.InReplyToStatusID, f.ResultPossiblySensitive);
                        resultUrl = "https://twitter.com/" + _lastPostUser + "/status/" + id;
                    }
                    else if (f.ResultUser.InstanceName.IndexOf("PPP:") == 0 || f.ResultUser.InstanceName.IndexOf("TEGAKI:") == 0)
                    {
                        // These services return the result URL directly.
                        resultUrl = PPPUtilitiy.Post(f.ResultUser.AccessToken, f.ResultUser.AccessTokenSecret, f.ResultTweet, filePath2, f.ResultUser.DeleteKey);

                    }
                    else
                    {
                        var client = new MastodonLib.MastodonClient(f.ResultUser.InstanceName);
                        var key = MastodonServiceKeys.ClientKeys[f.ResultUser.InstanceName];

                        // The Mastodon client uses the account's AccessTokenSecret as its access
                        // token.
                        client.AccessToken = f.ResultUser.AccessTokenSecret;

                        var list = new List<string>();
                        list.Add(filePath2);
                        // The image is uploaded first, and its attachment id is attached to a
                        // public toot.
                        MastodonLib.Attachment at = await client.UploadMedia(list);
                        var med = new List<ulong>();
                        med.Add(at.Id);

                        MastodonLib.Status st;
                        
                        // An empty sensitivity value means not sensitive. Anything else must parse
                        // as a bool, and a failure there ends in the error message below.
                        if ( f.ResultPossiblySensitive=="")
                        { 
                            st = await client.Toot(f.ResultTweet, MastodonLib.Visibility.Public,
                           0, med, false, null);

                        }
                        else
                        {
                            st = await client.Toot(f.ResultTweet, MastodonLib.Visibility.Public,
                            0, med, bool.Parse(f.ResultPossiblySensitive), null);
                        }

                        resultUrl = st.Url;
                        
                    }

                    /****************************/
                    System.Windows.Forms.MessageBox.Show(this, "投稿が完了しました！",
                  "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The result URL opens in the browser only when showPostResult is set. The
                    // reply target is then emptied so the next post is not a reply.
                    if (s.showPostResult == true)
                    {
                        ZendeZa.Utility.OpenUrlOnBrowser(this, resultUrl, false, "");
                    }
                    this._replyURL = "";
                }
                catch (Exception)
                {
                    // Any exception from uploading or posting ends in one generic failure message.
                    System.Windows.Forms.MessageBox.Show(this, "投稿に失敗しました",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

            }


            // The dialog is disposed and the button re-enabled whether or not a post was made.
            f.Dispose();
            this.buttonSend.Enabled = true;
        }

        /// <summary>
        /// Every size change reaches both renderers and the label and is stored for whichever slot
        /// is active, which is how each pen keeps its own size.
        /// </summary>
        private void trackBarPenSize_ValueChanged(object sender, EventArgs e)
        {
            this.labelPenSize.Text = this.trackBarPenSize.Value.ToString();
            _cursorRender.PenSize = this.trackBarPenSize.Value;
            _brushRender.PenSize = this.trackBarPenSize.Value;

            if (radioColorA.Checked == true)
            {
                _penSizeA = trackBarPenSize.Value;
            } else if (radioColorB.Checked == true)
            {
                _penSizeB = trackBarPenSize.Value;
            }

        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            
        }


        /*************************************************
         * undoとredo
         ************************************************/
        int saveCount = 0;
        /// <summary>
        /// Each click undoes. saveCount is compared before it is incremented, so the seventh click
        /// starts a background save, which resets the count when it finishes.
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            _db.Undo();
            if (saveCount++ > 5)
            {
                new Task(() => { 
                    this.SaveSettingsAndLastImage();
                    this.saveCount = 0;
                }).Start();
            }
            
        }


        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// One-shot: the designer enables it, and the first tick repaints and turns it off.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this._db != null)
                this._db.Refresh();

            timer1.Enabled = false;
        }
        private void frmMain_Move(object sender, EventArgs e)
        {
            // Bounds are recorded only in the normal state, so a maximized or minimized window
            // never overwrites the size and position saved on exit.
            if (this.WindowState == FormWindowState.Normal)
            { 
                _lastPoint = this.Location;
                _lastSize = this.Size;
            }
        }
        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                _lastSize = this.Size;
            }

        }
        private void button2_Click(object sender, EventArgs e)
        {
            // Writes each of the three layers as its own PNG in the data folder.
            var p = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "0.png");
            _db.Layers[0].Save(p);

            p = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "1.png");
            _db.Layers[1].Save(p);

            p = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "2.png");
            _db.Layers[2].Save(p);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void buttonXReverse_Click(object sender, EventArgs e)
        {
            // Mirrors the canvas horizontally and repaints.
            _db.FlipX();
            _db.Refresh();
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The exit prompt is skipped when restarting for an orientation change or when the
            // setting disables it. Cancel keeps the window open without saving.
            if (rebootExit == false && _isShowExitDialog)
            {
                if (MessageBox.Show(this, "終了してよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Settings and the backup image are saved, and the canvas is disposed, before a
            // restart launches a new copy of the executable.
            preExitProcess();

            if (rebootExit == true)
            {
                System.Diagnostics.Process.Start(Application.ExecutablePath);

            }

        }
        /// <summary>
        /// Loads the setting from disk and overlays the window bounds, orientation, chosen colour
        /// set, optional pen state and backup check code, then writes it back. It also runs on a
        /// background task from the undo counter and the backup timer.
        /// </summary>
        private void SaveSettingsAndLastImage()
        {
            //settings属性ファイルを保存
            var s = Setting.ReadSetting();
            if (s.isLastSave == true)
            {
                // The check code is written together with tmp.dat, so readLastImage can detect a
                // file that does not match.
                s.Code = this.saveLastImage().ToString();
            }
            s.lastY = this._lastPoint.Y;
            s.lastX = this._lastPoint.X;
            s.lastWidth = this._lastSize.Width;
            s.lastHeight = this._lastSize.Height;
            s.isPortlate = this.ToolStripItemPortlateMode.Checked;

            // The colour set is saved only when one was chosen from the menu during this run.
            if (_lastColorSet != null)
            {
                s.ForeColor = System.Drawing.ColorTranslator.ToHtml(_lastColorSet.ForeColor);
                s.BackColor = System.Drawing.ColorTranslator.ToHtml(_lastColorSet.BackColor);
            }
            if (s.isSavePen == true)
            {
                s.Pen1Color = System.Drawing.ColorTranslator.ToHtml(this.pictureBoxColorA.BackColor);
                s.Pen2Color = System.Drawing.ColorTranslator.ToHtml(this.pictureBoxColorB.BackColor);
                s.Pen1Size = _penSizeA;
                s.Pen2Size = _penSizeB;
            }

            s.SaveSetting();
        }
        private void preExitProcess()
        {
            // _db is disposed after saving, so nothing may draw after this call.
            SaveSettingsAndLastImage();
            _db.Dispose();
        }

        private void toolStripMenuSetting_ButtonClick(object sender, EventArgs e)
        {
            // Opens the options drop-down.
            toolStripMenuSetting.ShowDropDown();
        }

        private void toolStripMenuItemSetting_Click(object sender, EventArgs e)
        {
            var f = new frmSetting();
            if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // init false reapplies only the flags and render options, leaving the window and
                // pens as they are.
                readSetting(false);
            }
            f.Dispose();
        }

        private void menuAlermStart_Click(object sender, EventArgs e)
        {
            // Each alarm item carries its minutes as a string Tag: 10, 15, 30, 45 or 60.
            int val = int.Parse((string)((ToolStripMenuItem)sender).Tag);
            startAlermTimer(val);
        }

        /// <summary>
        /// Sets the deadline min minutes from now and starts the one-second tick; a new start
        /// replaces any running alarm.
        /// </summary>
        private void startAlermTimer(int min) {
            this._alertStartTime = DateTime.Now;
            this._alertTime = DateTime.Now.AddMinutes(min);
            timerAlert.Enabled = true;
            toolStripAlert.Text = string.Format("残り　{0:0}分", min);  //全角スペース
            toolStripAlert.Visible = true;
            menuStop.Enabled = true;
        }

        private void menuStop_Click(object sender, EventArgs e) {
            this.timerAlert.Enabled = false;
            this.toolStripAlert.Visible = false;

        }

        private void timerAlert_Tick(object sender, EventArgs e) {
            // The remaining time is rounded up, so 4.2 minutes shows 5.
            var diffTick = (_alertTime - DateTime.Now).TotalMinutes;        
            toolStripAlert.Text = string.Format("残り　{0:0}分", Math.Ceiling(diffTick));  //全角スペース
         
            // Once the deadline passes, the timer stops and the alert dialog opens; closing it
            // with Cancel starts a further five-minute alarm.
            if (diffTick < 0)
            {
                timerAlert.Enabled = false;
               
                //経過時間が設定した値になったらアラートを出す

                menuStop.Enabled = false;

                var f = new frmAlert();
                if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel) {
                    startAlermTimer(5); 
                }
                f.Dispose(); 
             }
        }

        private void ToolStripItemWideMode_Click(object sender, EventArgs e)
        {

            // Acts only when switching to the other orientation. After confirmation the checks
            // flip and the window closes with rebootExit set, so FormClosing saves isPortlate and
            // starts a new instance laid out for it.
            if (this.ToolStripItemWideMode.Checked == false)
            {
                if (MessageBox.Show("横モードに変更しますか？\r\n※現在のキャンバス内容はクリアされます", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
                {
                    this.ToolStripItemWideMode.Checked = !this.ToolStripItemWideMode.Checked;
                    this.ToolStripItemPortlateMode.Checked = !this.ToolStripItemWideMode.Checked;
                    
                    rebootExit = true;
                    this.Close();
                }
            }
        }

        private void ToolStripItemPortlateMode_Click(object sender, EventArgs e)
        {

            // Mirror of the landscape handler, for portrait.
            if (this.ToolStripItemPortlateMode.Checked == false)
            {
                if (MessageBox.Show("縦モードに変更しますか？\r\n※現在のキャンバス内容はクリアされます", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
                {
                    this.ToolStripItemPortlateMode.Checked = !this.ToolStripItemPortlateMode.Checked;
                    this.ToolStripItemWideMode.Checked = !this.ToolStripItemPortlateMode.Checked;
                    rebootExit = true;
                    this.Close();
                }
            }
        }


         
        /// <summary>
        /// Each colour set becomes a menu item that holds the set in its Tag. It is inserted before
        /// the three fixed entries at the bottom (use current colours, separator, register new), so
        /// sets keep their file order above them.
        /// </summary>
        private void AddColorStyle(ColorStyleItem csi)
        {
           
            var mi = new ToolStripMenuItem();
            mi.Text = csi.Name;
            mi.Tag = csi; 
            mi.ImageScaling = ToolStripItemImageScaling.None;
            mi.ImageAlign = ContentAlignment.MiddleRight;

            mi.Image = csi.GetColorImage();

            mi.Click += new EventHandler(colorMenu_Click);
    
            this.colorMenuRoot.DropDownItems.Insert(this.colorMenuRoot.DropDownItems.Count - 3, mi); 
        }
        private void ClearColorSet()
        {
            // Walks backwards so that removing an item does not shift the ones still to visit.
            // Only tagged items are colour sets; the fixed entries have no Tag.
            for (int i = this.colorMenuRoot.DropDownItems.Count - 1; i >= 0; i--)
            {
                var li = this.colorMenuRoot.DropDownItems[i];
                if (li.Tag != null) {
                    this.colorMenuRoot.DropDownItems.Remove(li);
                } 
            }

        }

        private void colorMenu_Click(object sender, EventArgs e)
        {
           

            // Choosing a set clears the canvas, so it asks first.
            if (MessageBox.Show(this, "全消ししてよろしいですか？", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
            {
                var mi = (ToolStripMenuItem)sender;
                var csi = (ColorStyleItem)mi.Tag;

                this.colorMenuRoot.Image = mi.Image;

                // The foreground becomes pen A, the brush and the footer bar colour; the
                // background becomes swatch B and the canvas background.
                this.pictureBoxColorA.BackColor = csi.ForeColor;
                this.pictureBoxColorB.BackColor = csi.BackColor;

                _brushRender.PenColor = this.pictureBoxColorA.BackColor;
                _db.FooterBarColor = this.pictureBoxColorA.BackColor;
                _db.BackColor = this.pictureBoxColorB.BackColor;

                // Remembered so that SaveSettingsAndLastImage stores these colours in the setting.
                _lastColorSet = csi;

                _db.Clear();
                this._prevClearTime = DateTime.Now; 


                // The colour dialog's custom colours follow the chosen set.
                colorDialog1.CustomColors = new int[]{
               System.Drawing.ColorTranslator.ToWin32( csi.ForeColor),
               System.Drawing.ColorTranslator.ToWin32( csi.BackColor),
            };
          
            }
        }

        private void useCurrentColorSetMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "全消ししてよろしいですか？", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.OK)
            {  
                // Wraps the current swatch colours as an unnamed set and applies it like a menu
                // set, clearing the canvas.
                var csi = new ColorStyleItem("", this.pictureBoxColorA.BackColor, this.pictureBoxColorB.BackColor);
                this.colorMenuRoot.Image = csi.GetColorImage();

                _brushRender.PenColor = this.pictureBoxColorA.BackColor;
                _db.FooterBarColor = this.pictureBoxColorA.BackColor;
                _db.BackColor = this.pictureBoxColorB.BackColor;

                _lastColorSet = csi;

                _db.Clear();
                this._prevClearTime = DateTime.Now; 

            }
        }
        private void menuItemaddColorSet_Click(object sender, EventArgs e)
        {
            // On OK the new set is appended to colorset.txt, starting from an empty list if the
            // file cannot be read, and the menu is rebuilt from that file alone. The set's colours
            // are then applied without clearing the canvas.
            var f = new frmColorSetAdd(this.pictureBoxColorA.BackColor, this.pictureBoxColorB.BackColor);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                 

                List<ColorStyleItem> colorStyleItems;
                try
                {
                    colorStyleItems = ColorStyleFileController.ReadFile("colorset.txt"); 
                }
                catch
                {
                    colorStyleItems = new List<ColorStyleItem>(); 
                }
                colorStyleItems.Add(f.Result);

                ColorStyleFileController.WriteFile("colorset.txt", colorStyleItems);
                this.ClearColorSet(); 
                foreach (var csi in colorStyleItems)
                {
                    this.AddColorStyle(csi);
                }


                this.pictureBoxColorA.BackColor = f.Result.ForeColor;
                this.pictureBoxColorB.BackColor = f.Result.BackColor;
                _brushRender.PenColor = this.pictureBoxColorA.BackColor;

                _db.FooterBarColor = this.pictureBoxColorA.BackColor;
                _db.BackColor = this.pictureBoxColorB.BackColor;

            }
            f.Dispose();
             
             



        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // SuppressKeyPress keeps Space from reaching the focused control. The canvas is
                // replaced by a still snapshot that can be dragged to move the window.
                e.SuppressKeyPress = true;
                // Key repeat brings this again while Space is held, so the last snapshot goes.
                this.pictureBoxMoveImage.Image?.Dispose();
                this.pictureBoxMoveImage.Image = _db.GetCanvasImage();
                this.pictureBoxMoveImage.Show();
                this.pictureBoxCanvas.Hide();
            }
        }

        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Space ends any drag, shows and repaints the live canvas and frees the
            // snapshot image.
            if (e.KeyCode == Keys.Space)
            {
                e.SuppressKeyPress = true;
                _canvasMover = false;
                this.pictureBoxCanvas.Show();
                _db.Refresh();
               
                
                this.pictureBoxMoveImage.Hide();
                this.pictureBoxMoveImage.Image?.Dispose();
                this.pictureBoxMoveImage.Image = null;
               
            }
        }

        private void pictureBox1_MouseDown_1(object sender, MouseEventArgs e)
        {
            _canvasMover = true;
            // Origin, in snapshot coordinates, where the drag began.
            _canvasMoverOrigin = new Point(e.X, e.Y);
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                // The window moves by the cursor's offset from the origin. Because the window
                // follows the cursor, the point under it returns to the origin, so each move
                // applies only the new step. Origin (10, 10) and a move to (15, 12) shift the
                // window 5 right and 2 down.
                if (_canvasMover && e.Location != _canvasMoverOrigin)
                {
                    this.Left += e.X - _canvasMoverOrigin.X;
                    this.Top += e.Y - _canvasMoverOrigin.Y;
                }
            }
        }

        private void pictureBox1_MouseUp_1(object sender, MouseEventArgs e)
        {
            _canvasMover = false;
        }

        private void timerBackup_Tick(object sender, EventArgs e)
        {
            // Runs every 300,000 ms (five minutes) and saves on a thread-pool task, so the file
            // writes do not hold up the UI.
            new Task(() => {
                this.SaveSettingsAndLastImage();
            }).Start();
            
        }

        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            // Only the axes anchored in the constructor are managed: the panel is centred when the
            // client area is larger and pinned at 1 otherwise. A client width of 1200 with a
            // 900-wide panel puts it at 150.
            if ((panelBase.Anchor & AnchorStyles.Left )== AnchorStyles.Left)
            {
                if (panelBase.Width < ClientRectangle.Width)
                {
                    panelBase.Left = ClientRectangle.Width / 2 - panelBase.Width / 2;
                }
                else
                {
                    panelBase.Left = 1;
                }
            }
            if ((panelBase.Anchor & AnchorStyles.Top) == AnchorStyles.Top)
            {
                if ((panelBase.Height + statusStrip1.Height) < ClientRectangle.Height)
                {
                    panelBase.Top = ClientRectangle.Height / 2 - panelBase.Height / 2;
                }
                else
                {
                    panelBase.Top =1;
                }
            }

        }

        private List<string> SaveColorPalet(ColorStyleItem csi, Color newColor)
        { 
            var ints = this.colorDialog1.CustomColors; 
            var  result = new List<string>(); 
            foreach (var i in ints)
            { 
            }
            return result;
        }
    }
}
