namespace TegakiDat
{
    partial class frmPost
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPost));
            this.textBoxTweet = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelLength = new System.Windows.Forms.Label();
            this.checkBoxAddTag = new System.Windows.Forms.CheckBox();
            this.checkBoxAddFooter = new System.Windows.Forms.CheckBox();
            this.pictureBoxAccountAdd = new System.Windows.Forms.PictureBox();
            this.pictureBoxUserIcon = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuUserDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonInReplyTo = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonPossiblySensitiveDefault = new System.Windows.Forms.RadioButton();
            this.radioButtonPossiblySensitiveTrue = new System.Windows.Forms.RadioButton();
            this.radioButtonPossiblySensitiveFalse = new System.Windows.Forms.RadioButton();
            this.labelUserID = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAccountAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUserIcon)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTweet
            // 
            this.textBoxTweet.Location = new System.Drawing.Point(12, 67);
            this.textBoxTweet.Multiline = true;
            this.textBoxTweet.Name = "textBoxTweet";
            this.textBoxTweet.Size = new System.Drawing.Size(348, 52);
            this.textBoxTweet.TabIndex = 0;
            this.textBoxTweet.TextChanged += new System.EventHandler(this.textBoxTweet_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(204, 203);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "ツイート";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(285, 203);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelLength
            // 
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(12, 122);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(23, 12);
            this.labelLength.TabIndex = 3;
            this.labelLength.Text = "140";
            // 
            // checkBoxAddTag
            // 
            this.checkBoxAddTag.AutoSize = true;
            this.checkBoxAddTag.Checked = true;
            this.checkBoxAddTag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddTag.Location = new System.Drawing.Point(41, 121);
            this.checkBoxAddTag.Name = "checkBoxAddTag";
            this.checkBoxAddTag.Size = new System.Drawing.Size(129, 16);
            this.checkBoxAddTag.TabIndex = 4;
            this.checkBoxAddTag.Text = "#tegaki_dtタグをつける";
            this.checkBoxAddTag.UseVisualStyleBackColor = true;
            this.checkBoxAddTag.CheckedChanged += new System.EventHandler(this.checkBoxTag_CheckedChanged);
            // 
            // checkBoxAddFooter
            // 
            this.checkBoxAddFooter.AutoSize = true;
            this.checkBoxAddFooter.Checked = true;
            this.checkBoxAddFooter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddFooter.Location = new System.Drawing.Point(176, 121);
            this.checkBoxAddFooter.Name = "checkBoxAddFooter";
            this.checkBoxAddFooter.Size = new System.Drawing.Size(114, 16);
            this.checkBoxAddFooter.TabIndex = 5;
            this.checkBoxAddFooter.Text = "フッターバーをつける";
            this.checkBoxAddFooter.UseVisualStyleBackColor = true;
            // 
            // pictureBoxAccountAdd
            // 
            this.pictureBoxAccountAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAccountAdd.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAccountAdd.Image")));
            this.pictureBoxAccountAdd.Location = new System.Drawing.Point(58, 8);
            this.pictureBoxAccountAdd.Name = "pictureBoxAccountAdd";
            this.pictureBoxAccountAdd.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxAccountAdd.TabIndex = 7;
            this.pictureBoxAccountAdd.TabStop = false;
            this.pictureBoxAccountAdd.Click += new System.EventHandler(this.pictureBoxAccountAdd_Click);
            // 
            // pictureBoxUserIcon
            // 
            this.pictureBoxUserIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxUserIcon.Location = new System.Drawing.Point(12, 8);
            this.pictureBoxUserIcon.Name = "pictureBoxUserIcon";
            this.pictureBoxUserIcon.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxUserIcon.TabIndex = 6;
            this.pictureBoxUserIcon.TabStop = false;
            this.pictureBoxUserIcon.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUserDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(142, 26);
            // 
            // menuUserDelete
            // 
            this.menuUserDelete.Name = "menuUserDelete";
            this.menuUserDelete.Size = new System.Drawing.Size(141, 22);
            this.menuUserDelete.Text = "一覧から削除";
            this.menuUserDelete.Click += new System.EventHandler(this.menuUserDelete_Click);
            // 
            // buttonInReplyTo
            // 
            this.buttonInReplyTo.Location = new System.Drawing.Point(12, 202);
            this.buttonInReplyTo.Name = "buttonInReplyTo";
            this.buttonInReplyTo.Size = new System.Drawing.Size(100, 23);
            this.buttonInReplyTo.TabIndex = 8;
            this.buttonInReplyTo.Text = "返信先の入力...";
            this.buttonInReplyTo.UseVisualStyleBackColor = true;
            this.buttonInReplyTo.Click += new System.EventHandler(this.buttonInReplyTo_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonPossiblySensitiveDefault);
            this.groupBox1.Controls.Add(this.radioButtonPossiblySensitiveTrue);
            this.groupBox1.Controls.Add(this.radioButtonPossiblySensitiveFalse);
            this.groupBox1.Location = new System.Drawing.Point(14, 147);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(346, 39);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ゾーニング（不適切画像警告）";
            this.groupBox1.Visible = false;
            // 
            // radioButtonPossiblySensitiveDefault
            // 
            this.radioButtonPossiblySensitiveDefault.AutoSize = true;
            this.radioButtonPossiblySensitiveDefault.Checked = true;
            this.radioButtonPossiblySensitiveDefault.Location = new System.Drawing.Point(241, 15);
            this.radioButtonPossiblySensitiveDefault.Name = "radioButtonPossiblySensitiveDefault";
            this.radioButtonPossiblySensitiveDefault.Size = new System.Drawing.Size(99, 16);
            this.radioButtonPossiblySensitiveDefault.TabIndex = 2;
            this.radioButtonPossiblySensitiveDefault.TabStop = true;
            this.radioButtonPossiblySensitiveDefault.Text = "公式設定に従う";
            this.radioButtonPossiblySensitiveDefault.UseVisualStyleBackColor = true;
            // 
            // radioButtonPossiblySensitiveTrue
            // 
            this.radioButtonPossiblySensitiveTrue.AutoSize = true;
            this.radioButtonPossiblySensitiveTrue.Location = new System.Drawing.Point(137, 15);
            this.radioButtonPossiblySensitiveTrue.Name = "radioButtonPossiblySensitiveTrue";
            this.radioButtonPossiblySensitiveTrue.Size = new System.Drawing.Size(65, 16);
            this.radioButtonPossiblySensitiveTrue.TabIndex = 1;
            this.radioButtonPossiblySensitiveTrue.Text = "警告あり";
            this.radioButtonPossiblySensitiveTrue.UseVisualStyleBackColor = true;
            // 
            // radioButtonPossiblySensitiveFalse
            // 
            this.radioButtonPossiblySensitiveFalse.AutoSize = true;
            this.radioButtonPossiblySensitiveFalse.Location = new System.Drawing.Point(18, 15);
            this.radioButtonPossiblySensitiveFalse.Name = "radioButtonPossiblySensitiveFalse";
            this.radioButtonPossiblySensitiveFalse.Size = new System.Drawing.Size(66, 16);
            this.radioButtonPossiblySensitiveFalse.TabIndex = 0;
            this.radioButtonPossiblySensitiveFalse.Text = "警告なし";
            this.radioButtonPossiblySensitiveFalse.UseVisualStyleBackColor = true;
            // 
            // labelUserID
            // 
            this.labelUserID.AutoSize = true;
            this.labelUserID.Location = new System.Drawing.Point(12, 52);
            this.labelUserID.Name = "labelUserID";
            this.labelUserID.Size = new System.Drawing.Size(11, 12);
            this.labelUserID.TabIndex = 10;
            this.labelUserID.Text = "-";
            // 
            // frmPost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 244);
            this.Controls.Add(this.labelUserID);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonInReplyTo);
            this.Controls.Add(this.pictureBoxAccountAdd);
            this.Controls.Add(this.pictureBoxUserIcon);
            this.Controls.Add(this.checkBoxAddFooter);
            this.Controls.Add(this.checkBoxAddTag);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxTweet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPost";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ツイート";
            this.Load += new System.EventHandler(this.frmPost_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAccountAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUserIcon)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBoxTweet;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.CheckBox checkBoxAddTag;
        private System.Windows.Forms.CheckBox checkBoxAddFooter;
        private System.Windows.Forms.PictureBox pictureBoxUserIcon;
        private System.Windows.Forms.PictureBox pictureBoxAccountAdd;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuUserDelete;
        private System.Windows.Forms.Button buttonInReplyTo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonPossiblySensitiveDefault;
        private System.Windows.Forms.RadioButton radioButtonPossiblySensitiveTrue;
        private System.Windows.Forms.RadioButton radioButtonPossiblySensitiveFalse;
        private System.Windows.Forms.Label labelUserID;
    }
}
