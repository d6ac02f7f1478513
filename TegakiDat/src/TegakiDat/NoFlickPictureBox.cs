using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// ダブルバッファでちらつかずに描く PictureBox
    /// </summary>
    class NoFlickPictureBox : PictureBox
    {
        public NoFlickPictureBox()
        {
            this.DoubleBuffered = true;
        }
    }
}
