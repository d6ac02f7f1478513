using System.Drawing;
using System.Drawing.Imaging;

namespace TegakiDat
{
    class BitmapUtility
    {
        private Bitmap _target;
        private BitmapData _bmpdat;

        /// <summary>
        /// Locks the rectangle as 32bpp ARGB until UnlockPixcelArea is called. Only one lock is
        /// held at a time.
        /// </summary>
        public void GetPixelArea(Bitmap target, int x, int y, int width, int height)
        {
            // create BitmapData Instance that is related to DrawArea.
            this._target = target;
            this._bmpdat = target.LockBits(new Rectangle(x, y, width, height), ImageLockMode.ReadWrite,
                                      PixelFormat.Format32bppArgb);
        }

        public void UnlockPixcelArea()
        {
            _target.UnlockBits(_bmpdat);
            _bmpdat = null;
            _target = null;
        }

        /// <summary>
        /// Unlocks if the caller did not. UnlockPixcelArea clears both fields, so a later run finds
        /// nothing to unlock. The bitmap may already be disposed by then, and nothing may be thrown
        /// on the finalizer thread.
        /// </summary>
        ~BitmapUtility()
        {
            if (_target != null && _bmpdat != null)
            {
                try
                {
                    this.UnlockPixcelArea();
                }
                catch { }
            }
        }

        public unsafe Color GetPixcel(int x, int y)
        {
            // Each pixel is four bytes in B, G, R, A order, and x and y count from the locked
            // area's corner. For example, (2,1) with a 10-pixel-wide lock (stride 40) sits at
            // 1*40+2*4 = 48. Nothing checks x and y.
            int pos = (y * _bmpdat.Stride) + x * 4;
            byte* p = (byte*)(void*)_bmpdat.Scan0 + pos;
            int b = *(p++);
            int g = *(p++);
            int r = *(p++);
            int a = *(p++);
            return Color.FromArgb(a, r, g, b);
        }

        public unsafe void SetPixcel(int x, int y, Color c)
        {
            int pos = (y * _bmpdat.Stride) + x * 4;
            byte* p = (byte*)(void*)_bmpdat.Scan0 + pos;
            *(p++) = c.B;
            *(p++) = c.G;
            *(p++) = c.R;
            *(p++) = c.A;
        }
    }
}
