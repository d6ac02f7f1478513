using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TegakiDat.Tests")]

namespace TegakiDat
{
    /// <summary>
    /// 描画先。コントロールと同じ大きさのレイヤーを3枚持つ
    /// (0:カーソル 1:ストローク 2:作業用)。用紙はコントロールの周囲 12*dpi の余白を除いた内側。
    /// </summary>
    class CanvasRender : IDisposable
    {
        public Bitmap[] Layers = new Bitmap[3];
        public object LockObject = new object();
        public Color BackColor { get; set; } = Color.FromArgb(0xf0, 0xe0, 0xd6);
        public Color FooterBarColor { get; set; } = Color.FromArgb(0x80, 0x00, 0x00);

        private Graphics[] _graphics = new Graphics[3];
        private Bitmap _undoBuffer;
        private Control _target;
        private Rectangle _paper; //用紙の範囲
        private float _dpi;

        public CanvasRender(Control target, float dpi)
        {
            this._target = target;
            this._dpi = dpi;
            int margin = (int)(12 * dpi);
            this._paper = new Rectangle(margin, margin, target.Width - margin * 2, target.Height - margin * 2);
            for (int i = 0; i < 3; i++)
            {
                this.Layers[i] = new Bitmap(target.Width, target.Height, PixelFormat.Format32bppArgb);
                this._graphics[i] = Graphics.FromImage(this.Layers[i]);
            }
            //余白は用紙の外として塗っておき、ストロークは用紙の中だけに描く
            this._graphics[1].Clear(SystemColors.ControlDark);
            this._graphics[1].SetClip(this._paper);
            this.Clear();
            this._undoBuffer = new Bitmap(this.Layers[1]);
            this._target.Paint += this.target_Paint;
        }

        public Graphics GetLayerGraphics(int layer)
        {
            return this._graphics[layer];
        }

        /// <summary>
        /// レイヤー1の上にレイヤー0を重ねてコントロールに描く
        /// </summary>
        private void target_Paint(object sender, PaintEventArgs e)
        {
            lock (this.LockObject)
            {
                e.Graphics.DrawImage(this.Layers[1], e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                e.Graphics.DrawImage(this.Layers[0], e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
        }

        public void Refresh()
        {
            this._target.Invalidate();
        }

        /// <summary>
        /// 空の範囲ならコントロール全体を再描画する
        /// </summary>
        public void Refresh(int x, int y, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                this._target.Invalidate();
            }
            else
            {
                this._target.Invalidate(new Rectangle(x, y, width, height));
            }
        }

        public void Clear()
        {
            lock (this.LockObject)
            {
                this._graphics[1].Clear(this.BackColor);
            }
            this.Refresh();
        }

        public void AddUndoBuffer()
        {
            lock (this.LockObject)
            {
                copyImage(this.Layers[1], this._undoBuffer);
            }
        }

        /// <summary>
        /// レイヤー1とアンドゥバッファを入れ替える。もう一度呼ぶと元に戻る(戻る/進む)
        /// </summary>
        public void Undo()
        {
            lock (this.LockObject)
            {
                using (Bitmap current = new Bitmap(this.Layers[1]))
                {
                    copyImage(this._undoBuffer, this.Layers[1]);
                    copyImage(current, this._undoBuffer);
                }
            }
            this.Refresh();
        }

        private static void copyImage(Bitmap from, Bitmap to)
        {
            using (Graphics g = Graphics.FromImage(to))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.DrawImage(from, new Rectangle(0, 0, to.Width, to.Height), new Rectangle(0, 0, from.Width, from.Height), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// 見えている絵(カーソルを除く)の指定範囲
        /// </summary>
        public Bitmap GetCombineImage(int x, int y, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                lock (this.LockObject)
                {
                    g.DrawImage(this.Layers[1], new Rectangle(0, 0, width, height), new Rectangle(x, y, width, height), GraphicsUnit.Pixel);
                }
            }
            return bmp;
        }

        public void InitMoveCanvas()
        {
            lock (this.LockObject)
            {
                copyImage(this.Layers[1], this.Layers[2]);
            }
        }

        /// <summary>
        /// InitMoveCanvas の時点の絵を (dx, dy) ずらして用紙に描き直す
        /// </summary>
        public void MoveCanvas(int dx, int dy)
        {
            lock (this.LockObject)
            {
                this._graphics[1].Clear(this.BackColor);
                Rectangle dest = this._paper;
                dest.Offset(dx, dy);
                this._graphics[1].DrawImage(this.Layers[2], dest, this._paper, GraphicsUnit.Pixel);
            }
            this.Refresh();
        }

        public void FlipX()
        {
            lock (this.LockObject)
            {
                using (Bitmap paper = this.Layers[1].Clone(this._paper, PixelFormat.Format32bppArgb))
                {
                    paper.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    this._graphics[1].DrawImage(paper, this._paper, new Rectangle(0, 0, paper.Width, paper.Height), GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// 用紙を今の拡大率のまま保存する(作業ファイル用)
        /// </summary>
        public void SaveWithOutResize(string fileName)
        {
            lock (this.LockObject)
            {
                using (Bitmap paper = this.Layers[1].Clone(this._paper, PixelFormat.Format32bppArgb))
                {
                    paper.Save(fileName, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// SaveWithOutResize で保存した絵を用紙に描く。bitmap は保持しない
        /// </summary>
        public void SetImage(Bitmap bitmap)
        {
            lock (this.LockObject)
            {
                this._graphics[1].DrawImage(bitmap, new Rectangle(this._paper.X, this._paper.Y, bitmap.Width, bitmap.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            }
            this.Refresh();
        }

        public void Save(string fileName)
        {
            this.Save(fileName, false, "", true);
        }

        /// <summary>
        /// 用紙を PNG で保存する。resize なら等倍(640x480 / 480x640)に縮める。
        /// addBar なら下端の外にフッターバーを足して footerText を書く
        /// </summary>
        public void Save(string fileName, bool addBar, string footerText, bool resize)
        {
            float zoom = resize ? 1 : this._dpi;
            int width = (int)Math.Round(this._paper.Width / this._dpi * zoom);
            int height = (int)Math.Round(this._paper.Height / this._dpi * zoom);
            int barHeight = addBar ? (int)(16 * zoom) : 0;
            using (Bitmap bmp = new Bitmap(width, height + barHeight, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                lock (this.LockObject)
                {
                    g.DrawImage(this.Layers[1], new Rectangle(0, 0, width, height), this._paper, GraphicsUnit.Pixel);
                }
                if (addBar)
                {
                    using (SolidBrush bar = new SolidBrush(this.FooterBarColor))
                    using (SolidBrush text = new SolidBrush(this.BackColor))
                    using (Font font = new Font(FontFamily.GenericSansSerif, 11 * zoom, GraphicsUnit.Pixel))
                    {
                        g.FillRectangle(bar, 0, height, width, barHeight);
                        g.DrawString(footerText, font, text, 4 * zoom, height + 2 * zoom);
                    }
                }
                bmp.Save(fileName, ImageFormat.Png);
            }
        }

        /// <summary>
        /// コントロール全体の絵(スペースキーでウィンドウを動かすときの表示用)
        /// </summary>
        public Bitmap GetCanvasImage()
        {
            lock (this.LockObject)
            {
                return new Bitmap(this.Layers[1]);
            }
        }

        public void Dispose()
        {
            this._target.Paint -= this.target_Paint;
            lock (this.LockObject)
            {
                for (int i = 0; i < 3; i++)
                {
                    this._graphics[i].Dispose();
                    this.Layers[i].Dispose();
                }
                this._undoBuffer.Dispose();
            }
        }
    }
}
