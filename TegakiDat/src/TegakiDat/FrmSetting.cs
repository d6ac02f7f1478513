/*
 * Lets the user edit the stored application settings, kept as JSON in a "TEGAKIDrawAndTweet"
 * folder under the roaming application data folder. On load the form fills in hard-coded default
 * colours, then copies each saved value into its control and keeps the loaded high-DPI values for
 * later comparison. OK warns when a high-DPI change needs a restart, checks the local copy folder
 * and then writes every control back. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using System.IO;


namespace TegakiDat
{
    public partial class frmSetting : Form
    {
        public frmSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The high-DPI checkbox state as loaded by ReadSetting. buttonOK_Click compares against it
        /// to decide whether to show the restart warning.
        /// </summary>
        bool _lastUseHighDPIMode;
        /// <summary>
        /// The zoom combo index as chosen by ReadSetting from the saved factor, used in the same
        /// restart check.
        /// </summary>
        int _lastHighDPIZoom;
        bool _lastPortlate;

        private void textBoxFooterBar_TextChanged(object sender, EventArgs e)
        {

        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void panelColorA_Click(object sender, EventArgs e)
        {
            // The dialog is seeded with the panel's current colour, so cancelling the dialog
            // leaves the colour unchanged.
            colorDialog.Color = panelColorA.BackColor;

            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                panelColorA.BackColor = colorDialog.Color;
            }

        }

        private void panelColorB_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelColorB.BackColor;

            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                panelColorB.BackColor = colorDialog.Color;
            }
        }

        private void buttonFooterBarInsert_Click(object sender, EventArgs e)
        {
            // Opens the placeholder menu at the mouse's screen position rather than under the
            // button.
            contextMenuStripInsert.Show(Cursor.Position);
        }

        private void frmSetting_Load(object sender, EventArgs e)
        {
            labelVersion.Text = "Version. " + Application.ProductVersion;

            // These defaults stay in place when no settings file exists or a saved colour string
            // is blank.
            panelColorA.BackColor = Color.FromArgb(128, 0, 0);
            panelColorB.BackColor = Color.FromArgb(240, 224, 214);

            // ToWin32 turns each default colour into the integer form that CustomColors expects,
            // so both defaults appear as custom swatches in the colour dialog.
            colorDialog.CustomColors = new int[] { System.Drawing.ColorTranslator.ToWin32(Color.FromArgb(128, 0, 0)), System.Drawing.ColorTranslator.ToWin32(Color.FromArgb(240, 224, 214)) };

            ReadSetting();

            // A primary screen of 1366x768, for example, fails both tests and loses "200%". This
            // runs after ReadSetting has already chosen an index.
            if (Screen.PrimaryScreen.Bounds.Width < 1600 || Screen.PrimaryScreen.Bounds.Height < 1080)
            {
                comboBoxZoomSize.Items.Remove("200%");
            }

        }

        private void ReadSetting()
        {
            string dataFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");

            string filename = System.IO.Path.Combine(dataFolder, "setting.json");

            if (System.IO.File.Exists(filename))
            {
                // Only this read can fill the controls. When no file exists, every control keeps
                // its designer or Load default.
                Setting s = JsonUtility.JsonFileRead<Setting>(filename);

                if (s.ForeColor != null && s.ForeColor != "")
                {
                    panelColorA.BackColor = ColorTranslator.FromHtml(s.ForeColor);
                }

                if (s.BackColor != null && s.BackColor != "")
                {
                    panelColorB.BackColor = ColorTranslator.FromHtml(s.BackColor);
                }

                checkBoxWithSave.Checked = s.isLastSave;
                checkBoxShowExitDialog.Checked = s.isShowExitDialot;
                checkBoxSaveLocalCopy.Checked = s.isLocalCopy;
                textBoxSavePath.Text = s.LocalCopyPath;

                // Setting Checked above raises CheckedChanged only when the value changes, so the
                // enabled state is set here directly as well.
                textBoxSavePath.Enabled = checkBoxSaveLocalCopy.Checked;
                buttonFindFolder.Enabled = checkBoxSaveLocalCopy.Checked;

                if(textBoxSavePath.Text == "")
                { 
                    // A blank path is replaced by My Pictures even when local copies are off. OK
                    // then writes that path back.
                    textBoxSavePath.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                }

                if (s.FooterText != null)
                {
                    textBoxFooterBar.Text = s.FooterText;
                }

                checkBoxUseHighDPIMode.Checked = s.UseHighDPIMode;
                _lastUseHighDPIMode = s.UseHighDPIMode;

                comboBoxZoomSize.Enabled = s.UseHighDPIMode;

                // The saved factor maps to a combo index: 0.0 gives "自動", 1.5 gives 1, and 2.0 and
                // above give their truncated value, so 3.0 gives index 3 ("300%"). Any other value
                // leaves the selection as it was, which is -1 when nothing is selected.
                if(s.HighDPIX == 0.0f)
                {
                    comboBoxZoomSize.SelectedIndex = 0;
                }else if(s.HighDPIX == 1.5f)
                {
                    comboBoxZoomSize.SelectedIndex = 1;
                }
                else if (s.HighDPIX >= 2.0f)
                {
                    comboBoxZoomSize.SelectedIndex = (int)s.HighDPIX;
                }

                _lastHighDPIZoom = comboBoxZoomSize.SelectedIndex;

                checkBoxLefty.Checked = s.isLefty;

                // Only RenderVersion 1 counts as the old renderer. WriteSetting stores 2
                // otherwise.
                checkBoxUseOldDraw.Checked = s.RenderVersion == 1;

                checkBoxUseOldCursor.Checked = s.UseOldCursor;

                checkBoxHideCursorMode.Checked = s.CursorHideMode;

                checkBoxSavePen.Checked = s.isSavePen;


                checkBoxDisableCanvasMover.Checked = s.disableCanvasMover;

                checkBoxShowPostResult.Checked = s.showPostResult;
                _lastPortlate = s.isPortlate;
            }

        }

        private void WriteSetting()
        {
            string dataFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");

            string filename = System.IO.Path.Combine(dataFolder, "setting.json");

            Setting s;

            // The existing file is read first so that fields this form does not edit, such as
            // isPortlate, are written back unchanged.
            if (System.IO.File.Exists(filename))
            {
                s = JsonUtility.JsonFileRead<Setting>(filename);
            }
            else
            {
                s = new Setting();
            }

            s.isLocalCopy = checkBoxSaveLocalCopy.Checked;
            s.isLastSave = checkBoxWithSave.Checked;
            s.isShowExitDialot = checkBoxShowExitDialog.Checked;
            s.FooterText = textBoxFooterBar.Text;
            // ToHtml writes a string that ColorTranslator.FromHtml in ReadSetting can parse back.
            s.ForeColor = System.Drawing.ColorTranslator.ToHtml(panelColorA.BackColor);
            s.BackColor = System.Drawing.ColorTranslator.ToHtml(panelColorB.BackColor);

            s.UseHighDPIMode = checkBoxUseHighDPIMode.Checked;

            if (s.UseHighDPIMode)
            {
                // This is the reverse of the mapping in ReadSetting. From index 2 up, the factor is
                // read from the item's text, so "300%" is saved as 3.0 even when "200%" was removed
                // for a small screen.
                if (comboBoxZoomSize.SelectedIndex == 1)
                {
                    s.HighDPIX = 1.5f;
                }
                else if (comboBoxZoomSize.SelectedIndex >= 2)
                {
                    s.HighDPIX = int.Parse(comboBoxZoomSize.Text.TrimEnd('%')) / 100f;
                }
                else
                {
                    // Index 0 ("自動") and no selection (-1) both save 0.0, which ReadSetting maps
                    // back to "自動".
                    s.HighDPIX = 0.0f;
                }
            }
            else
            {
                s.HighDPIX = 0.0f;
            }

            s.isLefty = checkBoxLefty.Checked;

            s.RenderVersion = checkBoxUseOldDraw.Checked ? 1 : 2;

            s.UseOldCursor = checkBoxUseOldCursor.Checked;

            s.CursorHideMode = checkBoxHideCursorMode.Checked;

            s.disableCanvasMover = checkBoxDisableCanvasMover.Checked;

            s.LocalCopyPath = textBoxSavePath.Text.Trim();

            s.showPostResult = checkBoxShowPostResult.Checked;

            s.isSavePen = checkBoxSavePen.Checked;

            JsonUtility.JsonFileWrite<Setting>(s, filename);

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A changed checkbox or zoom index asks for confirmation, and Cancel is the default
            // button. Cancelling returns without writing and leaves the form open.
            if (_lastUseHighDPIMode != checkBoxUseHighDPIMode.Checked || _lastHighDPIZoom != comboBoxZoomSize.SelectedIndex)
            {
                if (MessageBox.Show(this, "高DPIモード設定の変更は再起動後から有効になります。\n※描画中のキャンバスは引き継がれません", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return;
                }
            }

            // An empty path fails Directory.Exists and blocks saving in the same way. The path is
            // only checked when local copies are enabled.
            if (checkBoxSaveLocalCopy.Checked && !System.IO.Directory.Exists(textBoxSavePath.Text))
            {
                MessageBox.Show(this, "ローカルコピーの保存先が無効です", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            WriteSetting();
            // Setting DialogResult before Close lets the caller that showed this form modally tell
            // a saved result from Cancel.
            DialogResult = DialogResult.OK;

            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // No DialogResult is set, so a modal caller receives Cancel and nothing is written.
            this.Close();
        }

        private void menuInsertDate_Click(object sender, EventArgs e)
        {
            // SelectedText replaces the current selection, or inserts at the caret when nothing is
            // selected, so each placeholder goes where the user was editing.
            textBoxFooterBar.SelectedText = "%date%";
        }

        private void menuInsertUserName_Click(object sender, EventArgs e)
        {
            textBoxFooterBar.SelectedText = "%username%";
        }

        private void menuInsertBody_Click(object sender, EventArgs e)
        {
            textBoxFooterBar.SelectedText = "%body%";
        }

        private void menuItemInsertTimeSpan_Click(object sender, EventArgs e)
        {
            // This item is hidden in the designer, so only code that makes it visible can reach
            // this handler.
            textBoxFooterBar.SelectedText = "%worktime%";
        }

        private void panelColorB_Paint(object sender, PaintEventArgs e)
        {

        }

        private void checkBoxSaveLocalCopy_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSavePath.Enabled = checkBoxSaveLocalCopy.Checked;

            buttonFindFolder.Enabled = checkBoxSaveLocalCopy.Checked;
        }

        private void buttonFindFolder_Click(object sender, EventArgs e)
        {

            // The dialog opens at the path currently typed in the box.
            folderBrowserDialog.SelectedPath = textBoxSavePath.Text;

            if(folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                textBoxSavePath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void checkBoxUseHighDPIMode_CheckedChanged(object sender, EventArgs e)
        {
            // The zoom choice can only be edited while high-DPI mode is checked. WriteSetting
            // saves 0.0 whenever the mode is off, whatever the combo shows.
            comboBoxZoomSize.Enabled = checkBoxUseHighDPIMode.Checked;
        }
    }
}
