namespace TegakiDat
{
    partial class frmOAuth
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
            this.labelService = new System.Windows.Forms.Label();
            this.comboBoxService = new System.Windows.Forms.ComboBox();
            this.groupBoxOAuth = new System.Windows.Forms.GroupBox();
            this.labelInstance = new System.Windows.Forms.Label();
            this.textBoxInstance = new System.Windows.Forms.TextBox();
            this.buttonGetURL = new System.Windows.Forms.Button();
            this.buttonOpenBrowser = new System.Windows.Forms.Button();
            this.textBoxAuthURL = new System.Windows.Forms.TextBox();
            this.labelPin = new System.Windows.Forms.Label();
            this.textBoxPin = new System.Windows.Forms.TextBox();
            this.groupBoxBoard = new System.Windows.Forms.GroupBox();
            this.labelBoardName = new System.Windows.Forms.Label();
            this.textBoxBoardName = new System.Windows.Forms.TextBox();
            this.labelBoardURL = new System.Windows.Forms.Label();
            this.textBoxBoardURL = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelUserName = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelDeleteKey = new System.Windows.Forms.Label();
            this.textBoxDeleteKey = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxOAuth.SuspendLayout();
            this.groupBoxBoard.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelService
            // 
            this.labelService.AutoSize = true;
            this.labelService.Location = new System.Drawing.Point(12, 15);
            this.labelService.Name = "labelService";
            this.labelService.Size = new System.Drawing.Size(47, 12);
            this.labelService.TabIndex = 0;
            this.labelService.Text = "サービス";
            // 
            // comboBoxService
            // 
            this.comboBoxService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxService.FormattingEnabled = true;
            this.comboBoxService.Items.AddRange(new object[] {
            "Twitter",
            "Mastodon",
            "PPP",
            "TEGAKI"});
            this.comboBoxService.Location = new System.Drawing.Point(100, 12);
            this.comboBoxService.Name = "comboBoxService";
            this.comboBoxService.Size = new System.Drawing.Size(150, 20);
            this.comboBoxService.TabIndex = 1;
            this.comboBoxService.SelectedIndexChanged += new System.EventHandler(this.comboBoxService_SelectedIndexChanged);
            // 
            // groupBoxOAuth
            // 
            this.groupBoxOAuth.Controls.Add(this.labelInstance);
            this.groupBoxOAuth.Controls.Add(this.textBoxInstance);
            this.groupBoxOAuth.Controls.Add(this.buttonGetURL);
            this.groupBoxOAuth.Controls.Add(this.buttonOpenBrowser);
            this.groupBoxOAuth.Controls.Add(this.textBoxAuthURL);
            this.groupBoxOAuth.Controls.Add(this.labelPin);
            this.groupBoxOAuth.Controls.Add(this.textBoxPin);
            this.groupBoxOAuth.Location = new System.Drawing.Point(12, 42);
            this.groupBoxOAuth.Name = "groupBoxOAuth";
            this.groupBoxOAuth.Size = new System.Drawing.Size(376, 137);
            this.groupBoxOAuth.TabIndex = 2;
            this.groupBoxOAuth.TabStop = false;
            this.groupBoxOAuth.Text = "Twitter / Mastodon";
            // 
            // labelInstance
            // 
            this.labelInstance.AutoSize = true;
            this.labelInstance.Location = new System.Drawing.Point(10, 22);
            this.labelInstance.Name = "labelInstance";
            this.labelInstance.Size = new System.Drawing.Size(65, 12);
            this.labelInstance.TabIndex = 0;
            this.labelInstance.Text = "インスタンス";
            // 
            // textBoxInstance
            // 
            this.textBoxInstance.Location = new System.Drawing.Point(100, 19);
            this.textBoxInstance.Name = "textBoxInstance";
            this.textBoxInstance.Size = new System.Drawing.Size(260, 19);
            this.textBoxInstance.TabIndex = 1;
            // 
            // buttonGetURL
            // 
            this.buttonGetURL.Location = new System.Drawing.Point(10, 46);
            this.buttonGetURL.Name = "buttonGetURL";
            this.buttonGetURL.Size = new System.Drawing.Size(120, 23);
            this.buttonGetURL.TabIndex = 2;
            this.buttonGetURL.Text = "認証URLを取得";
            this.buttonGetURL.UseVisualStyleBackColor = true;
            this.buttonGetURL.Click += new System.EventHandler(this.buttonGetURL_Click);
            // 
            // buttonOpenBrowser
            // 
            this.buttonOpenBrowser.Location = new System.Drawing.Point(136, 46);
            this.buttonOpenBrowser.Name = "buttonOpenBrowser";
            this.buttonOpenBrowser.Size = new System.Drawing.Size(120, 23);
            this.buttonOpenBrowser.TabIndex = 3;
            this.buttonOpenBrowser.Text = "ブラウザで開く";
            this.buttonOpenBrowser.UseVisualStyleBackColor = true;
            this.buttonOpenBrowser.Click += new System.EventHandler(this.buttonOpenBrowser_Click);
            // 
            // textBoxAuthURL
            // 
            this.textBoxAuthURL.Location = new System.Drawing.Point(10, 76);
            this.textBoxAuthURL.Name = "textBoxAuthURL";
            this.textBoxAuthURL.ReadOnly = true;
            this.textBoxAuthURL.Size = new System.Drawing.Size(350, 19);
            this.textBoxAuthURL.TabIndex = 4;
            // 
            // labelPin
            // 
            this.labelPin.AutoSize = true;
            this.labelPin.Location = new System.Drawing.Point(10, 107);
            this.labelPin.Name = "labelPin";
            this.labelPin.Size = new System.Drawing.Size(64, 12);
            this.labelPin.TabIndex = 5;
            this.labelPin.Text = "PIN / コード";
            // 
            // textBoxPin
            // 
            this.textBoxPin.Location = new System.Drawing.Point(100, 104);
            this.textBoxPin.Name = "textBoxPin";
            this.textBoxPin.Size = new System.Drawing.Size(260, 19);
            this.textBoxPin.TabIndex = 6;
            // 
            // groupBoxBoard
            // 
            this.groupBoxBoard.Controls.Add(this.labelBoardName);
            this.groupBoxBoard.Controls.Add(this.textBoxBoardName);
            this.groupBoxBoard.Controls.Add(this.labelBoardURL);
            this.groupBoxBoard.Controls.Add(this.textBoxBoardURL);
            this.groupBoxBoard.Controls.Add(this.labelPassword);
            this.groupBoxBoard.Controls.Add(this.textBoxPassword);
            this.groupBoxBoard.Controls.Add(this.labelUserName);
            this.groupBoxBoard.Controls.Add(this.textBoxUserName);
            this.groupBoxBoard.Controls.Add(this.labelDeleteKey);
            this.groupBoxBoard.Controls.Add(this.textBoxDeleteKey);
            this.groupBoxBoard.Location = new System.Drawing.Point(12, 187);
            this.groupBoxBoard.Name = "groupBoxBoard";
            this.groupBoxBoard.Size = new System.Drawing.Size(376, 155);
            this.groupBoxBoard.TabIndex = 3;
            this.groupBoxBoard.TabStop = false;
            this.groupBoxBoard.Text = "お絵かき掲示板 (PPP / TEGAKI)";
            // 
            // labelBoardName
            // 
            this.labelBoardName.AutoSize = true;
            this.labelBoardName.Location = new System.Drawing.Point(10, 22);
            this.labelBoardName.Name = "labelBoardName";
            this.labelBoardName.Size = new System.Drawing.Size(47, 12);
            this.labelBoardName.TabIndex = 0;
            this.labelBoardName.Text = "掲示板名";
            // 
            // textBoxBoardName
            // 
            this.textBoxBoardName.Location = new System.Drawing.Point(100, 19);
            this.textBoxBoardName.Name = "textBoxBoardName";
            this.textBoxBoardName.Size = new System.Drawing.Size(260, 19);
            this.textBoxBoardName.TabIndex = 1;
            // 
            // labelBoardURL
            // 
            this.labelBoardURL.AutoSize = true;
            this.labelBoardURL.Location = new System.Drawing.Point(10, 48);
            this.labelBoardURL.Name = "labelBoardURL";
            this.labelBoardURL.Size = new System.Drawing.Size(27, 12);
            this.labelBoardURL.TabIndex = 2;
            this.labelBoardURL.Text = "URL";
            // 
            // textBoxBoardURL
            // 
            this.textBoxBoardURL.Location = new System.Drawing.Point(100, 45);
            this.textBoxBoardURL.Name = "textBoxBoardURL";
            this.textBoxBoardURL.Size = new System.Drawing.Size(260, 19);
            this.textBoxBoardURL.TabIndex = 3;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(10, 74);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(52, 12);
            this.labelPassword.TabIndex = 4;
            this.labelPassword.Text = "パスワード";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(100, 71);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Size = new System.Drawing.Size(260, 19);
            this.textBoxPassword.TabIndex = 5;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(10, 100);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(55, 12);
            this.labelUserName.TabIndex = 6;
            this.labelUserName.Text = "ユーザー名";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(100, 97);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(260, 19);
            this.textBoxUserName.TabIndex = 7;
            // 
            // labelDeleteKey
            // 
            this.labelDeleteKey.AutoSize = true;
            this.labelDeleteKey.Location = new System.Drawing.Point(10, 126);
            this.labelDeleteKey.Name = "labelDeleteKey";
            this.labelDeleteKey.Size = new System.Drawing.Size(47, 12);
            this.labelDeleteKey.TabIndex = 8;
            this.labelDeleteKey.Text = "削除キー";
            // 
            // textBoxDeleteKey
            // 
            this.textBoxDeleteKey.Location = new System.Drawing.Point(100, 123);
            this.textBoxDeleteKey.Name = "textBoxDeleteKey";
            this.textBoxDeleteKey.Size = new System.Drawing.Size(260, 19);
            this.textBoxDeleteKey.TabIndex = 9;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(232, 352);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(313, 352);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // frmOAuth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(400, 387);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxBoard);
            this.Controls.Add(this.groupBoxOAuth);
            this.Controls.Add(this.comboBoxService);
            this.Controls.Add(this.labelService);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOAuth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アカウントの認証";
            this.groupBoxOAuth.ResumeLayout(false);
            this.groupBoxOAuth.PerformLayout();
            this.groupBoxBoard.ResumeLayout(false);
            this.groupBoxBoard.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelService;
        private System.Windows.Forms.ComboBox comboBoxService;
        private System.Windows.Forms.GroupBox groupBoxOAuth;
        private System.Windows.Forms.Label labelInstance;
        private System.Windows.Forms.TextBox textBoxInstance;
        private System.Windows.Forms.Button buttonGetURL;
        private System.Windows.Forms.Button buttonOpenBrowser;
        private System.Windows.Forms.TextBox textBoxAuthURL;
        private System.Windows.Forms.Label labelPin;
        private System.Windows.Forms.TextBox textBoxPin;
        private System.Windows.Forms.GroupBox groupBoxBoard;
        private System.Windows.Forms.Label labelBoardName;
        private System.Windows.Forms.TextBox textBoxBoardName;
        private System.Windows.Forms.Label labelBoardURL;
        private System.Windows.Forms.TextBox textBoxBoardURL;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label labelDeleteKey;
        private System.Windows.Forms.TextBox textBoxDeleteKey;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
