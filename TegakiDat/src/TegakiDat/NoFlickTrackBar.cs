using System.Windows.Forms;

namespace TegakiDat
{
    /// <summary>
    /// ダブルバッファでちらつかずに描く TrackBar
    /// </summary>
    class NoFlickTrackBar : TrackBar
    {
        public NoFlickTrackBar()
        {
            this.DoubleBuffered = true;
        }
    }
}
