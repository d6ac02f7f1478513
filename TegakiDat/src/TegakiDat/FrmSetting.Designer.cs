namespace TegakiDat
{
    partial class frmSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetting));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxWithSave = new System.Windows.Forms.CheckBox();
            this.checkBoxShowExitDialog = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxSaveLocalCopy = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkBoxSavePen = new System.Windows.Forms.CheckBox();
            this.comboBoxZoomSize = new System.Windows.Forms.ComboBox();
            this.checkBoxHideCursorMode = new System.Windows.Forms.CheckBox();
            this.buttonFindFolder = new System.Windows.Forms.Button();
            this.textBoxSavePath = new System.Windows.Forms.TextBox();
            this.checkBoxDisableCanvasMover = new System.Windows.Forms.CheckBox();
            this.checkBoxShowPostResult = new System.Windows.Forms.CheckBox();
            this.checkBoxUseOldCursor = new System.Windows.Forms.CheckBox();
            this.checkBoxUseOldDraw = new System.Windows.Forms.CheckBox();
            this.checkBoxLefty = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxUseHighDPIMode = new System.Windows.Forms.CheckBox();
            this.buttonFooterBarInsert = new System.Windows.Forms.Button();
            this.textBoxFooterBar = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panelColorA = new System.Windows.Forms.Panel();
            this.panelColorB = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.contextMenuStripInsert = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuInsertDate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuInsertUserName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuInsertBody = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemInsertTimeSpan = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStripInsert.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(421, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "起動時のブラシ色 / 背景色";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "終了時の動作";
            // 
            // checkBoxWithSave
            // 
            this.checkBoxWithSave.AutoSize = true;
            this.checkBoxWithSave.Location = new System.Drawing.Point(17, 28);
            this.checkBoxWithSave.Name = "checkBoxWithSave";
            this.checkBoxWithSave.Size = new System.Drawing.Size(158, 16);
            this.checkBoxWithSave.TabIndex = 6;
            this.checkBoxWithSave.Text = "現在の作業状態を保存する";
            this.checkBoxWithSave.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowExitDialog
            // 
            this.checkBoxShowExitDialog.AutoSize = true;
            this.checkBoxShowExitDialog.Location = new System.Drawing.Point(17, 46);
            this.checkBoxShowExitDialog.Name = "checkBoxShowExitDialog";
            this.checkBoxShowExitDialog.Size = new System.Drawing.Size(145, 16);
            this.checkBoxShowExitDialog.TabIndex = 7;
            this.checkBoxShowExitDialog.Text = "確認ダイアログを表示する";
            this.checkBoxShowExitDialog.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 183);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "投稿";
            // 
            // checkBoxSaveLocalCopy
            // 
            this.checkBoxSaveLocalCopy.AutoSize = true;
            this.checkBoxSaveLocalCopy.Location = new System.Drawing.Point(28, 198);
            this.checkBoxSaveLocalCopy.Name = "checkBoxSaveLocalCopy";
            this.checkBoxSaveLocalCopy.Size = new System.Drawing.Size(185, 16);
            this.checkBoxSaveLocalCopy.TabIndex = 9;
            this.checkBoxSaveLocalCopy.Text = "投稿時、ローカルコピーを保存する";
            this.checkBoxSaveLocalCopy.UseVisualStyleBackColor = true;
            this.checkBoxSaveLocalCopy.CheckedChanged += new System.EventHandler(this.checkBoxSaveLocalCopy_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(357, 347);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(438, 347);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(501, 329);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.checkBoxSavePen);
            this.tabPage1.Controls.Add(this.comboBoxZoomSize);
            this.tabPage1.Controls.Add(this.checkBoxHideCursorMode);
            this.tabPage1.Controls.Add(this.buttonFindFolder);
            this.tabPage1.Controls.Add(this.textBoxSavePath);
            this.tabPage1.Controls.Add(this.checkBoxDisableCanvasMover);
            this.tabPage1.Controls.Add(this.checkBoxShowPostResult);
            this.tabPage1.Controls.Add(this.checkBoxUseOldCursor);
            this.tabPage1.Controls.Add(this.checkBoxUseOldDraw);
            this.tabPage1.Controls.Add(this.checkBoxLefty);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.checkBoxUseHighDPIMode);
            this.tabPage1.Controls.Add(this.buttonFooterBarInsert);
            this.tabPage1.Controls.Add(this.textBoxFooterBar);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.panelColorA);
            this.tabPage1.Controls.Add(this.panelColorB);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.checkBoxWithSave);
            this.tabPage1.Controls.Add(this.checkBoxSaveLocalCopy);
            this.tabPage1.Controls.Add(this.checkBoxShowExitDialog);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(493, 303);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "全般";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // checkBoxSavePen
            // 
            this.checkBoxSavePen.AutoSize = true;
            this.checkBoxSavePen.Location = new System.Drawing.Point(192, 28);
            this.checkBoxSavePen.Name = "checkBoxSavePen";
            this.checkBoxSavePen.Size = new System.Drawing.Size(119, 16);
            this.checkBoxSavePen.TabIndex = 22;
            this.checkBoxSavePen.Text = "ペン設定を保存する";
            this.checkBoxSavePen.UseVisualStyleBackColor = true;
            // 
            // comboBoxZoomSize
            // 
            this.comboBoxZoomSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZoomSize.FormattingEnabled = true;
            this.comboBoxZoomSize.Items.AddRange(new object[] {
            "自動",
            "150%",
            "200%",
            "300%",
            "400%"});
            this.comboBoxZoomSize.Location = new System.Drawing.Point(167, 88);
            this.comboBoxZoomSize.Name = "comboBoxZoomSize";
            this.comboBoxZoomSize.Size = new System.Drawing.Size(87, 20);
            this.comboBoxZoomSize.TabIndex = 3;
            // 
            // checkBoxHideCursorMode
            // 
            this.checkBoxHideCursorMode.AutoSize = true;
            this.checkBoxHideCursorMode.Location = new System.Drawing.Point(181, 113);
            this.checkBoxHideCursorMode.Name = "checkBoxHideCursorMode";
            this.checkBoxHideCursorMode.Size = new System.Drawing.Size(124, 16);
            this.checkBoxHideCursorMode.TabIndex = 21;
            this.checkBoxHideCursorMode.Text = "カーソルを描画しない";
            this.checkBoxHideCursorMode.UseVisualStyleBackColor = true;
            // 
            // buttonFindFolder
            // 
            this.buttonFindFolder.Location = new System.Drawing.Point(438, 195);
            this.buttonFindFolder.Name = "buttonFindFolder";
            this.buttonFindFolder.Size = new System.Drawing.Size(52, 20);
            this.buttonFindFolder.TabIndex = 20;
            this.buttonFindFolder.Text = "参照...";
            this.buttonFindFolder.UseVisualStyleBackColor = true;
            this.buttonFindFolder.Click += new System.EventHandler(this.buttonFindFolder_Click);
            // 
            // textBoxSavePath
            // 
            this.textBoxSavePath.Location = new System.Drawing.Point(219, 196);
            this.textBoxSavePath.Name = "textBoxSavePath";
            this.textBoxSavePath.Size = new System.Drawing.Size(216, 19);
            this.textBoxSavePath.TabIndex = 19;
            // 
            // checkBoxDisableCanvasMover
            // 
            this.checkBoxDisableCanvasMover.AutoSize = true;
            this.checkBoxDisableCanvasMover.Location = new System.Drawing.Point(17, 157);
            this.checkBoxDisableCanvasMover.Name = "checkBoxDisableCanvasMover";
            this.checkBoxDisableCanvasMover.Size = new System.Drawing.Size(184, 16);
            this.checkBoxDisableCanvasMover.TabIndex = 18;
            this.checkBoxDisableCanvasMover.Text = "キャンバス移動（Ctrl)を無効にする";
            this.checkBoxDisableCanvasMover.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowPostResult
            // 
            this.checkBoxShowPostResult.AutoSize = true;
            this.checkBoxShowPostResult.Checked = true;
            this.checkBoxShowPostResult.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowPostResult.Location = new System.Drawing.Point(28, 220);
            this.checkBoxShowPostResult.Name = "checkBoxShowPostResult";
            this.checkBoxShowPostResult.Size = new System.Drawing.Size(124, 16);
            this.checkBoxShowPostResult.TabIndex = 17;
            this.checkBoxShowPostResult.Text = "投稿結果を表示する";
            this.checkBoxShowPostResult.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseOldCursor
            // 
            this.checkBoxUseOldCursor.AutoSize = true;
            this.checkBoxUseOldCursor.Location = new System.Drawing.Point(181, 135);
            this.checkBoxUseOldCursor.Name = "checkBoxUseOldCursor";
            this.checkBoxUseOldCursor.Size = new System.Drawing.Size(148, 16);
            this.checkBoxUseOldCursor.TabIndex = 16;
            this.checkBoxUseOldCursor.Text = "旧式のカーソルを使用する";
            this.checkBoxUseOldCursor.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseOldDraw
            // 
            this.checkBoxUseOldDraw.AutoSize = true;
            this.checkBoxUseOldDraw.Location = new System.Drawing.Point(17, 135);
            this.checkBoxUseOldDraw.Name = "checkBoxUseOldDraw";
            this.checkBoxUseOldDraw.Size = new System.Drawing.Size(158, 16);
            this.checkBoxUseOldDraw.TabIndex = 15;
            this.checkBoxUseOldDraw.Text = "旧式の描画方式を使用する";
            this.checkBoxUseOldDraw.UseVisualStyleBackColor = true;
            // 
            // checkBoxLefty
            // 
            this.checkBoxLefty.AutoSize = true;
            this.checkBoxLefty.Location = new System.Drawing.Point(17, 113);
            this.checkBoxLefty.Name = "checkBoxLefty";
            this.checkBoxLefty.Size = new System.Drawing.Size(126, 16);
            this.checkBoxLefty.TabIndex = 14;
            this.checkBoxLefty.Text = "操作パネルを左に置く";
            this.checkBoxLefty.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "その他";
            // 
            // checkBoxUseHighDPIMode
            // 
            this.checkBoxUseHighDPIMode.AutoSize = true;
            this.checkBoxUseHighDPIMode.Location = new System.Drawing.Point(17, 91);
            this.checkBoxUseHighDPIMode.Name = "checkBoxUseHighDPIMode";
            this.checkBoxUseHighDPIMode.Size = new System.Drawing.Size(146, 16);
            this.checkBoxUseHighDPIMode.TabIndex = 3;
            this.checkBoxUseHighDPIMode.Text = "高DPI用モードを使用する";
            this.checkBoxUseHighDPIMode.UseVisualStyleBackColor = true;
            this.checkBoxUseHighDPIMode.CheckedChanged += new System.EventHandler(this.checkBoxUseHighDPIMode_CheckedChanged);
            // 
            // buttonFooterBarInsert
            // 
            this.buttonFooterBarInsert.Location = new System.Drawing.Point(391, 261);
            this.buttonFooterBarInsert.Name = "buttonFooterBarInsert";
            this.buttonFooterBarInsert.Size = new System.Drawing.Size(35, 23);
            this.buttonFooterBarInsert.TabIndex = 12;
            this.buttonFooterBarInsert.Text = "...";
            this.buttonFooterBarInsert.UseVisualStyleBackColor = true;
            this.buttonFooterBarInsert.Click += new System.EventHandler(this.buttonFooterBarInsert_Click);
            // 
            // textBoxFooterBar
            // 
            this.textBoxFooterBar.Location = new System.Drawing.Point(39, 263);
            this.textBoxFooterBar.Name = "textBoxFooterBar";
            this.textBoxFooterBar.Size = new System.Drawing.Size(346, 19);
            this.textBoxFooterBar.TabIndex = 11;
            this.textBoxFooterBar.Text = "%date% by %username%";
            this.textBoxFooterBar.TextChanged += new System.EventHandler(this.textBoxFooterBar_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 248);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "フッターバーテキスト";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // panelColorA
            // 
            this.panelColorA.BackColor = System.Drawing.Color.Maroon;
            this.panelColorA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColorA.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelColorA.Location = new System.Drawing.Point(423, 132);
            this.panelColorA.Name = "panelColorA";
            this.panelColorA.Size = new System.Drawing.Size(64, 25);
            this.panelColorA.TabIndex = 2;
            this.panelColorA.Visible = false;
            this.panelColorA.Click += new System.EventHandler(this.panelColorA_Click);
            // 
            // panelColorB
            // 
            this.panelColorB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelColorB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelColorB.Location = new System.Drawing.Point(422, 77);
            this.panelColorB.Name = "panelColorB";
            this.panelColorB.Size = new System.Drawing.Size(64, 25);
            this.panelColorB.TabIndex = 4;
            this.panelColorB.Visible = false;
            this.panelColorB.Click += new System.EventHandler(this.panelColorB_Click);
            this.panelColorB.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColorB_Paint);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(417, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "ブラシ色";
            this.label4.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(420, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "背景色";
            this.label5.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pictureBox1);
            this.tabPage2.Controls.Add(this.labelVersion);
            this.tabPage2.Controls.Add(this.textBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(493, 303);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "バージョン情報等";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = global::TegakiDat.Properties.Resources.tegakLogo;
            this.pictureBox1.Location = new System.Drawing.Point(127, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(243, 89);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(125, 98);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(35, 12);
            this.labelVersion.TabIndex = 6;
            this.labelVersion.Text = "label7";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(6, 114);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(481, 160);
            this.textBox1.TabIndex = 5;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.textBox1.WordWrap = false;
            // 
            // contextMenuStripInsert
            // 
            this.contextMenuStripInsert.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuInsertDate,
            this.menuInsertUserName,
            this.menuInsertBody,
            this.menuItemInsertTimeSpan});
            this.contextMenuStripInsert.Name = "contextMenuStrip1";
            this.contextMenuStripInsert.Size = new System.Drawing.Size(133, 92);
            // 
            // menuInsertDate
            // 
            this.menuInsertDate.Name = "menuInsertDate";
            this.menuInsertDate.Size = new System.Drawing.Size(132, 22);
            this.menuInsertDate.Text = "投稿日時";
            this.menuInsertDate.Click += new System.EventHandler(this.menuInsertDate_Click);
            // 
            // menuInsertUserName
            // 
            this.menuInsertUserName.Name = "menuInsertUserName";
            this.menuInsertUserName.Size = new System.Drawing.Size(132, 22);
            this.menuInsertUserName.Text = "ユーザー名";
            this.menuInsertUserName.Click += new System.EventHandler(this.menuInsertUserName_Click);
            // 
            // menuInsertBody
            // 
            this.menuInsertBody.Name = "menuInsertBody";
            this.menuInsertBody.Size = new System.Drawing.Size(132, 22);
            this.menuInsertBody.Text = "ツイート本文";
            this.menuInsertBody.Click += new System.EventHandler(this.menuInsertBody_Click);
            // 
            // menuItemInsertTimeSpan
            // 
            this.menuItemInsertTimeSpan.Name = "menuItemInsertTimeSpan";
            this.menuItemInsertTimeSpan.Size = new System.Drawing.Size(132, 22);
            this.menuItemInsertTimeSpan.Text = "作画時間";
            this.menuItemInsertTimeSpan.Visible = false;
            this.menuItemInsertTimeSpan.Click += new System.EventHandler(this.menuItemInsertTimeSpan_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.AnyColor = true;
            this.colorDialog.FullOpen = true;
            // 
            // frmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 376);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "設定";
            this.Load += new System.EventHandler(this.frmSetting_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStripInsert.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxWithSave;
        private System.Windows.Forms.CheckBox checkBoxShowExitDialog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxSaveLocalCopy;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox textBoxFooterBar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panelColorA;
        private System.Windows.Forms.Panel panelColorB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button buttonFooterBarInsert;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripInsert;
        private System.Windows.Forms.ToolStripMenuItem menuInsertDate;
        private System.Windows.Forms.ToolStripMenuItem menuInsertUserName;
        private System.Windows.Forms.ToolStripMenuItem menuInsertBody;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem menuItemInsertTimeSpan;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxUseHighDPIMode;
        private System.Windows.Forms.CheckBox checkBoxLefty;
        private System.Windows.Forms.CheckBox checkBoxUseOldDraw;
        private System.Windows.Forms.CheckBox checkBoxUseOldCursor;
        private System.Windows.Forms.CheckBox checkBoxShowPostResult;
        private System.Windows.Forms.CheckBox checkBoxDisableCanvasMover;
        private System.Windows.Forms.Button buttonFindFolder;
        private System.Windows.Forms.TextBox textBoxSavePath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.CheckBox checkBoxHideCursorMode;
        private System.Windows.Forms.ComboBox comboBoxZoomSize;
        private System.Windows.Forms.CheckBox checkBoxSavePen;
    }
}
