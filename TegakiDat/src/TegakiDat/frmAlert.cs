using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// アラーム時刻になったときのダイアログ。「5分後に再通知」は DialogResult.Cancel を返す
    /// </summary>
    public partial class frmAlert : Form
    {
        public frmAlert()
        {
            InitializeComponent();
        }
    }
}
