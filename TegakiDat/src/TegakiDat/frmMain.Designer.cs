namespace TegakiDat
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.pictureBoxColorA = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioColorB = new System.Windows.Forms.RadioButton();
            this.radioColorA = new System.Windows.Forms.RadioButton();
            this.pictureBoxColorB = new System.Windows.Forms.PictureBox();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.buttonAllClear = new System.Windows.Forms.Button();
            this.labelPenSize = new System.Windows.Forms.Label();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonUndo = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerUndoBuffering = new System.Windows.Forms.Timer(this.components);
            this.panelContoler = new System.Windows.Forms.Panel();
            this.buttonXReverse = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripMenuSetting = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripItemWideMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripItemPortlateMode = new System.Windows.Forms.ToolStripMenuItem();
            this.アラームToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAlerm10 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAlerm15 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAlerm30 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAlerm45 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAlerm60 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.colorMenuRoot = new System.Windows.Forms.ToolStripDropDownButton();
            this.useCurrentColorSetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.新規登録ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAlert = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerAlert = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxMoveImage = new System.Windows.Forms.PictureBox();
            this.timerBackup = new System.Windows.Forms.Timer(this.components);
            this.panelBase = new System.Windows.Forms.Panel();
            this.pictureBoxCanvas = new NoFlickPictureBox();
            this.trackBarPenSize = new NoFlickTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorA)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorB)).BeginInit();
            this.panelContoler.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMoveImage)).BeginInit();
            this.panelBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPenSize)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxColorA
            // 
            this.pictureBoxColorA.BackColor = System.Drawing.Color.Maroon;
            this.pictureBoxColorA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxColorA.Location = new System.Drawing.Point(3, 4);
            this.pictureBoxColorA.Name = "pictureBoxColorA";
            this.pictureBoxColorA.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxColorA.TabIndex = 7;
            this.pictureBoxColorA.TabStop = false;
            this.pictureBoxColorA.Click += new System.EventHandler(this.pictureBoxColorA_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioColorB);
            this.panel1.Controls.Add(this.radioColorA);
            this.panel1.Controls.Add(this.pictureBoxColorB);
            this.panel1.Controls.Add(this.pictureBoxColorA);
            this.panel1.Location = new System.Drawing.Point(3, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(110, 75);
            this.panel1.TabIndex = 9;
            // 
            // radioColorB
            // 
            this.radioColorB.Cursor = System.Windows.Forms.Cursors.Default;
            this.radioColorB.Location = new System.Drawing.Point(61, 46);
            this.radioColorB.Name = "radioColorB";
            this.radioColorB.Size = new System.Drawing.Size(45, 26);
            this.radioColorB.TabIndex = 12;
            this.radioColorB.Text = "( &2 )";
            this.radioColorB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioColorB.UseVisualStyleBackColor = true;
            this.radioColorB.CheckedChanged += new System.EventHandler(this.radioColorB_CheckedChanged);
            // 
            // radioColorA
            // 
            this.radioColorA.Checked = true;
            this.radioColorA.Cursor = System.Windows.Forms.Cursors.Default;
            this.radioColorA.Location = new System.Drawing.Point(3, 46);
            this.radioColorA.Name = "radioColorA";
            this.radioColorA.Size = new System.Drawing.Size(45, 26);
            this.radioColorA.TabIndex = 11;
            this.radioColorA.TabStop = true;
            this.radioColorA.Text = "( &1 )";
            this.radioColorA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioColorA.UseVisualStyleBackColor = true;
            this.radioColorA.CheckedChanged += new System.EventHandler(this.radioColorA_CheckedChanged);
            // 
            // pictureBoxColorB
            // 
            this.pictureBoxColorB.BackColor = System.Drawing.Color.Black;
            this.pictureBoxColorB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxColorB.Location = new System.Drawing.Point(61, 3);
            this.pictureBoxColorB.Name = "pictureBoxColorB";
            this.pictureBoxColorB.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxColorB.TabIndex = 10;
            this.pictureBoxColorB.TabStop = false;
            this.pictureBoxColorB.Click += new System.EventHandler(this.pictureBoxColorB_Click);
            // 
            // colorDialog1
            // 
            this.colorDialog1.FullOpen = true;
            // 
            // buttonAllClear
            // 
            this.buttonAllClear.Location = new System.Drawing.Point(6, 231);
            this.buttonAllClear.Name = "buttonAllClear";
            this.buttonAllClear.Size = new System.Drawing.Size(98, 23);
            this.buttonAllClear.TabIndex = 13;
            this.buttonAllClear.Text = "全消し";
            this.buttonAllClear.UseVisualStyleBackColor = true;
            this.buttonAllClear.Click += new System.EventHandler(this.buttonAllClear_Click);
            // 
            // labelPenSize
            // 
            this.labelPenSize.AutoSize = true;
            this.labelPenSize.Location = new System.Drawing.Point(100, 18);
            this.labelPenSize.Name = "labelPenSize";
            this.labelPenSize.Size = new System.Drawing.Size(11, 12);
            this.labelPenSize.TabIndex = 14;
            this.labelPenSize.Text = "2";
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(6, 461);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(98, 31);
            this.buttonSend.TabIndex = 15;
            this.buttonSend.Text = "ツイートする";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonUndo
            // 
            this.buttonUndo.Location = new System.Drawing.Point(6, 130);
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(98, 23);
            this.buttonUndo.TabIndex = 16;
            this.buttonUndo.Text = "戻る / 進む";
            this.buttonUndo.UseVisualStyleBackColor = true;
            this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerUndoBuffering
            // 
            this.timerUndoBuffering.Interval = 300;
            // 
            // panelContoler
            // 
            this.panelContoler.Controls.Add(this.buttonXReverse);
            this.panelContoler.Controls.Add(this.buttonUndo);
            this.panelContoler.Controls.Add(this.buttonSend);
            this.panelContoler.Controls.Add(this.labelPenSize);
            this.panelContoler.Controls.Add(this.panel1);
            this.panelContoler.Controls.Add(this.buttonAllClear);
            this.panelContoler.Controls.Add(this.trackBarPenSize);
            this.panelContoler.Location = new System.Drawing.Point(669, 2);
            this.panelContoler.Name = "panelContoler";
            this.panelContoler.Size = new System.Drawing.Size(119, 504);
            this.panelContoler.TabIndex = 17;
            // 
            // buttonXReverse
            // 
            this.buttonXReverse.Location = new System.Drawing.Point(6, 159);
            this.buttonXReverse.Name = "buttonXReverse";
            this.buttonXReverse.Size = new System.Drawing.Size(98, 23);
            this.buttonXReverse.TabIndex = 17;
            this.buttonXReverse.Text = "左右反転(&H)";
            this.buttonXReverse.UseVisualStyleBackColor = true;
            this.buttonXReverse.Visible = false;
            this.buttonXReverse.Click += new System.EventHandler(this.buttonXReverse_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuSetting,
            this.colorMenuRoot,
            this.toolStripAlert,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 506);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(792, 22);
            this.statusStrip1.TabIndex = 18;
            this.statusStrip1.Text = "経過時間：00分00秒";
            // 
            // toolStripMenuSetting
            // 
            this.toolStripMenuSetting.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.アラームToolStripMenuItem,
            this.toolStripMenuItem1,
            this.toolStripMenuItemSetting});
            this.toolStripMenuSetting.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuSetting.Image")));
            this.toolStripMenuSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuSetting.Name = "toolStripMenuSetting";
            this.toolStripMenuSetting.Size = new System.Drawing.Size(79, 20);
            this.toolStripMenuSetting.Text = "オプション";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripItemWideMode,
            this.ToolStripItemPortlateMode});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItem2.Text = "縦横";
            // 
            // ToolStripItemWideMode
            // 
            this.ToolStripItemWideMode.Checked = true;
            this.ToolStripItemWideMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripItemWideMode.Name = "ToolStripItemWideMode";
            this.ToolStripItemWideMode.Size = new System.Drawing.Size(86, 22);
            this.ToolStripItemWideMode.Text = "横";
            this.ToolStripItemWideMode.Click += new System.EventHandler(this.ToolStripItemWideMode_Click);
            // 
            // ToolStripItemPortlateMode
            // 
            this.ToolStripItemPortlateMode.Name = "ToolStripItemPortlateMode";
            this.ToolStripItemPortlateMode.Size = new System.Drawing.Size(86, 22);
            this.ToolStripItemPortlateMode.Text = "縦";
            this.ToolStripItemPortlateMode.Click += new System.EventHandler(this.ToolStripItemPortlateMode_Click);
            // 
            // アラームToolStripMenuItem
            // 
            this.アラームToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuStart,
            this.menuStop});
            this.アラームToolStripMenuItem.Name = "アラームToolStripMenuItem";
            this.アラームToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.アラームToolStripMenuItem.Text = "アラーム";
            // 
            // menuStart
            // 
            this.menuStart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAlerm10,
            this.menuAlerm15,
            this.menuAlerm30,
            this.menuAlerm45,
            this.menuAlerm60});
            this.menuStart.Name = "menuStart";
            this.menuStart.Size = new System.Drawing.Size(108, 22);
            this.menuStart.Text = "スタート";
            // 
            // menuAlerm10
            // 
            this.menuAlerm10.Name = "menuAlerm10";
            this.menuAlerm10.Size = new System.Drawing.Size(98, 22);
            this.menuAlerm10.Tag = "10";
            this.menuAlerm10.Text = "10分";
            this.menuAlerm10.Click += new System.EventHandler(this.menuAlermStart_Click);
            // 
            // menuAlerm15
            // 
            this.menuAlerm15.Name = "menuAlerm15";
            this.menuAlerm15.Size = new System.Drawing.Size(98, 22);
            this.menuAlerm15.Tag = "15";
            this.menuAlerm15.Text = "15分";
            this.menuAlerm15.Click += new System.EventHandler(this.menuAlermStart_Click);
            // 
            // menuAlerm30
            // 
            this.menuAlerm30.Name = "menuAlerm30";
            this.menuAlerm30.Size = new System.Drawing.Size(98, 22);
            this.menuAlerm30.Tag = "30";
            this.menuAlerm30.Text = "30分";
            this.menuAlerm30.Click += new System.EventHandler(this.menuAlermStart_Click);
            // 
            // menuAlerm45
            // 
            this.menuAlerm45.Name = "menuAlerm45";
            this.menuAlerm45.Size = new System.Drawing.Size(98, 22);
            this.menuAlerm45.Tag = "45";
            this.menuAlerm45.Text = "45分";
            this.menuAlerm45.Click += new System.EventHandler(this.menuAlermStart_Click);
            // 
            // menuAlerm60
            // 
            this.menuAlerm60.Name = "menuAlerm60";
            this.menuAlerm60.Size = new System.Drawing.Size(98, 22);
            this.menuAlerm60.Tag = "60";
            this.menuAlerm60.Text = "60分";
            this.menuAlerm60.Click += new System.EventHandler(this.menuAlermStart_Click);
            // 
            // menuStop
            // 
            this.menuStop.Enabled = false;
            this.menuStop.Name = "menuStop";
            this.menuStop.Size = new System.Drawing.Size(108, 22);
            this.menuStop.Text = "ストップ";
            this.menuStop.Click += new System.EventHandler(this.menuStop_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(109, 6);
            // 
            // toolStripMenuItemSetting
            // 
            this.toolStripMenuItemSetting.Name = "toolStripMenuItemSetting";
            this.toolStripMenuItemSetting.Size = new System.Drawing.Size(112, 22);
            this.toolStripMenuItemSetting.Text = "設定(&S)";
            this.toolStripMenuItemSetting.Click += new System.EventHandler(this.toolStripMenuItemSetting_Click);
            // 
            // colorMenuRoot
            // 
            this.colorMenuRoot.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.useCurrentColorSetMenuItem,
            this.toolStripMenuItem4,
            this.新規登録ToolStripMenuItem});
            this.colorMenuRoot.Image = ((System.Drawing.Image)(resources.GetObject("colorMenuRoot.Image")));
            this.colorMenuRoot.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.colorMenuRoot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.colorMenuRoot.Margin = new System.Windows.Forms.Padding(5, 2, 0, 0);
            this.colorMenuRoot.Name = "colorMenuRoot";
            this.colorMenuRoot.Size = new System.Drawing.Size(87, 20);
            this.colorMenuRoot.Text = "カラーセット";
            // 
            // useCurrentColorSetMenuItem
            // 
            this.useCurrentColorSetMenuItem.Name = "useCurrentColorSetMenuItem";
            this.useCurrentColorSetMenuItem.Size = new System.Drawing.Size(168, 22);
            this.useCurrentColorSetMenuItem.Text = "現在のペン色を使う";
            this.useCurrentColorSetMenuItem.Click += new System.EventHandler(this.useCurrentColorSetMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(165, 6);
            // 
            // 新規登録ToolStripMenuItem
            // 
            this.新規登録ToolStripMenuItem.Name = "新規登録ToolStripMenuItem";
            this.新規登録ToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.新規登録ToolStripMenuItem.Text = "新規登録...";
            this.新規登録ToolStripMenuItem.Click += new System.EventHandler(this.menuItemaddColorSet_Click);
            // 
            // toolStripAlert
            // 
            this.toolStripAlert.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripAlert.Name = "toolStripAlert";
            this.toolStripAlert.Size = new System.Drawing.Size(38, 17);
            this.toolStripAlert.Text = "Alerm";
            this.toolStripAlert.ToolTipText = "経過時間:00分";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(563, 17);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            // 
            // timerAlert
            // 
            this.timerAlert.Interval = 1000;
            this.timerAlert.Tick += new System.EventHandler(this.timerAlert_Tick);
            // 
            // pictureBoxMoveImage
            // 
            this.pictureBoxMoveImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxMoveImage.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxMoveImage.Name = "pictureBoxMoveImage";
            this.pictureBoxMoveImage.Size = new System.Drawing.Size(427, 288);
            this.pictureBoxMoveImage.TabIndex = 19;
            this.pictureBoxMoveImage.TabStop = false;
            this.pictureBoxMoveImage.Visible = false;
            this.pictureBoxMoveImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown_1);
            this.pictureBoxMoveImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBoxMoveImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp_1);
            // 
            // timerBackup
            // 
            this.timerBackup.Interval = 300000;
            this.timerBackup.Tick += new System.EventHandler(this.timerBackup_Tick);
            // 
            // panelBase
            // 
            this.panelBase.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelBase.Controls.Add(this.pictureBoxMoveImage);
            this.panelBase.Controls.Add(this.pictureBoxCanvas);
            this.panelBase.Controls.Add(this.panelContoler);
            this.panelBase.Location = new System.Drawing.Point(0, -1);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new System.Drawing.Size(790, 507);
            this.panelBase.TabIndex = 20;
            // 
            // pictureBoxCanvas
            // 
            this.pictureBoxCanvas.Location = new System.Drawing.Point(3, 2);
            this.pictureBoxCanvas.Name = "pictureBoxCanvas";
            this.pictureBoxCanvas.Size = new System.Drawing.Size(664, 504);
            this.pictureBoxCanvas.TabIndex = 1;
            this.pictureBoxCanvas.TabStop = false;
            this.pictureBoxCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // trackBarPenSize
            // 
            this.trackBarPenSize.LargeChange = 1;
            this.trackBarPenSize.Location = new System.Drawing.Point(0, 13);
            this.trackBarPenSize.Maximum = 30;
            this.trackBarPenSize.Minimum = 1;
            this.trackBarPenSize.Name = "trackBarPenSize";
            this.trackBarPenSize.Size = new System.Drawing.Size(108, 45);
            this.trackBarPenSize.TabIndex = 2;
            this.trackBarPenSize.TickFrequency = 3;
            this.trackBarPenSize.Value = 3;
            this.trackBarPenSize.ValueChanged += new System.EventHandler(this.trackBarPenSize_ValueChanged);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(792, 528);
            this.Controls.Add(this.panelBase);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Text = "TEGAKI Draw And Tweet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.Move += new System.EventHandler(this.frmMain_Move);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorA)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColorB)).EndInit();
            this.panelContoler.ResumeLayout(false);
            this.panelContoler.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMoveImage)).EndInit();
            this.panelBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCanvas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPenSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private NoFlickPictureBox pictureBoxCanvas;
        private NoFlickTrackBar trackBarPenSize;
        private System.Windows.Forms.PictureBox pictureBoxColorA;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioColorB;
        private System.Windows.Forms.RadioButton radioColorA;
        private System.Windows.Forms.PictureBox pictureBoxColorB;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button buttonAllClear;
        private System.Windows.Forms.Label labelPenSize;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonUndo;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timerUndoBuffering;
        private System.Windows.Forms.Panel panelContoler;
        private System.Windows.Forms.Button buttonXReverse;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripMenuSetting;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetting;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripAlert;
        private System.Windows.Forms.ToolStripMenuItem アラームToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuStart;
        private System.Windows.Forms.ToolStripMenuItem menuAlerm10;
        private System.Windows.Forms.ToolStripMenuItem menuAlerm15;
        private System.Windows.Forms.ToolStripMenuItem menuAlerm30;
        private System.Windows.Forms.ToolStripMenuItem menuAlerm45;
        private System.Windows.Forms.ToolStripMenuItem menuAlerm60;
        private System.Windows.Forms.ToolStripMenuItem menuStop;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.Timer timerAlert;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripItemWideMode;
        private System.Windows.Forms.ToolStripMenuItem ToolStripItemPortlateMode;
        private System.Windows.Forms.ToolStripDropDownButton colorMenuRoot;
        private System.Windows.Forms.ToolStripMenuItem useCurrentColorSetMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem 新規登録ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxMoveImage;
        private System.Windows.Forms.Timer timerBackup;
        private System.Windows.Forms.Panel panelBase;
    }
}
