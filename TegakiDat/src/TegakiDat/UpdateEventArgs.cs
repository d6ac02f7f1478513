using System;
using System.Drawing;

namespace TegakiDat
{
    /// <summary>
    /// 再描画する範囲。空ならコントロール全体
    /// </summary>
    class UpdateEventArgs : EventArgs
    {
        public Rectangle RefreshArea;
    }
}
