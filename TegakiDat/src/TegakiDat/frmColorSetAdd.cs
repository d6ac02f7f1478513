/*
 * Dialog for picking a foreground and background color by clicking two panels. On OK it packs the
 * typed name and both panel colors into Result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// カラーセットの新規登録ダイアログ。OK で Result に登録するセットが入る
    /// </summary>
    public partial class frmColorSetAdd : Form
    {
        public ColorStyleItem Result = null;

        public frmColorSetAdd(Color foreColor, Color backColor)
        {
            InitializeComponent();

            this.panelForeColor.BackColor = foreColor;
            this.panelBackColor.BackColor = backColor;
        }

        /// <summary>
        /// Shared click handler for both color panels. The sender is cast to Panel, so it must be
        /// wired only to Panel controls. The color dialog opens preset to the panel's current
        /// color, and cancelling leaves the panel unchanged.
        /// </summary>
        private void panelColor_Click(object sender, EventArgs e)
        {
            var panel = (Panel)sender;
            colorDialog.Color = panel.BackColor;
            if (colorDialog.ShowDialog(this) == DialogResult.OK)
            {
                panel.BackColor = colorDialog.Color;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The panels' BackColor values are the only store of the chosen colors. The name is
            // taken exactly as typed, even when empty.
            this.Result = new ColorStyleItem(this.textBoxName.Text, this.panelForeColor.BackColor, this.panelBackColor.BackColor);
        }
    }
}
