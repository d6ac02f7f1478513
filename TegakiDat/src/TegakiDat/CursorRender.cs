/*
 * Draws a pen-outline cursor onto a separate overlay Graphics as stylus packets arrive, and tells
 * listeners which area to repaint. InAirPackets and Packets convert each packet from units of
 * 1/2540 inch to pixels, erase a 100-by-100 square around the previous position, draw the new
 * cursor, and then raise OnUpdate with the bounds they touched. drawCursor builds the outline in a
 * small bitmap and lightens its pixels where CanvasImage beneath is dark. Pen-inversion changes
 * seen in hover packets go out through OnPenReverse, whose answer replaces the working pen size.
 * All drawing runs under LockObject, a public lock that the owner assigns and other drawing code
 * can hold too.
 */
using MastodonLib;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZendeZa;
using System.Security.Cryptography;
using TegakiDat.Properties;

namespace TegakiDat
{
    /// <summary>
    /// Callbacks fed by the stylus source; both renderers read each packet array as a flat run of
    /// values, PacketPropertyCount per packet, with X and Y first.
    /// </summary>
    interface IStylusSyncPlugin
    {
        void InAirPackets(RealTimeStylus sender, InAirPacketsData data);
        void Packets(RealTimeStylus sender, PacketsData data);
        void StylusDown(RealTimeStylus sender, StylusDownData data);
        void StylusUp(RealTimeStylus sender, StylusUpData data);
        void StylusOutOfRange(RealTimeStylus sender, StylusOutOfRangeData data);
    }

    class CursorRender : IStylusSyncPlugin
    {
        /// <summary>
        /// Must be assigned before any callback or size change: locking on null throws, which the
        /// packet handlers swallow so nothing is drawn, while drawCursor reports it in an error
        /// box.
        /// </summary>
        public object LockObject;
        public delegate void Update(object sender, UpdateEventArgs e);
        public event Update OnUpdate;
        /// <summary>
        /// The handler's return value is stored straight into _penSize, so it is taken as an
        /// already DPI-scaled size and is not multiplied by DpiZoomSize.
        /// </summary>
        public delegate int PenReverse(object sender, PenReverseEventArgs e);
        public event PenReverse OnPenReverse;

        /// <summary>
        /// SourceCopy makes a fill with Brushes.Transparent replace pixels instead of blending over
        /// them, which is how the old cursor square gets erased; under the default SourceOver mode
        /// that fill would leave the overlay unchanged.
        /// </summary>
        public Graphics TargetGraphics
        {
            set
            {
                myGraphics = value;
                myGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            }
            get
            {
                return myGraphics;
            }
        }

        /// <summary>
        /// The size is kept internally in device terms: with DpiZoomSize 1.5, setting 4 stores 6
        /// and reading gives 4 back. Changing DpiZoomSize later does not rescale the stored value.
        /// </summary>
        public float PenSize
        {
            get
            {
                return _penSize / DpiZoomSize;
            }
            set
            {
                _penSize = value * DpiZoomSize;
            }
        }

        /// <summary>
        /// drawCursor samples this bitmap at the same pixel coordinates it draws to on the overlay,
        /// so the two must share one coordinate space.
        /// </summary>
        public Bitmap CanvasImage { get; set; }//画像を切り出す元画像

        public bool UseOldCursor;
        public int DrawLogicVersion=2;//1で従来処理、2が高精度処理
        private float _penSize = 2;

        public bool HideMode;//カーソルを不可視
        public float DpiZoomSize = 1;

        /// <summary>
        /// Remembers the last inversion state seen, so OnPenReverse fires once per change rather
        /// than on every hover packet.
        /// </summary>
        private bool isReverse = false;//反転フラグ
        private bool _subToolDown;
        private Graphics myGraphics;
        /// <summary>
        /// Last cursor position in pixels, (-1,-1) before the first packet; the erase square and
        /// the start of the refresh bounds are both centred on it.
        /// </summary>
        private PointF prevPoint;

        public CursorRender()
        {
            prevPoint = new PointF(-1, -1);
        }

        /// <summary>
        /// Hover packets: for each packet, converts to pixels, widens the refresh bounds, checks
        /// the inversion bit, erases the previous cursor and draws the new one; OnUpdate is raised
        /// once after the whole batch.
        /// </summary>
        public void InAirPackets(RealTimeStylus sender, InAirPacketsData data)
        {
            // The bounds start as the square about to be erased, so the repaint covers the old
            // cursor as well as every new point; a new point inside that square does not widen it.
            float minX = prevPoint.X - 50;
            float minY = prevPoint.Y - 50;
            float maxX = prevPoint.X + 50;
            float maxY = prevPoint.Y + 50;
            for (int i = 0; i < data.Count; i += data.PacketPropertyCount)
            {
                PointF point = new PointF(data[i], data[i + 1]);
                // Converts from 1/2540 inch to pixels: a value of 2540 at 96 DPI becomes 96.
                point.X = (float)Math.Round(point.X * myGraphics.DpiX / 2540);
                point.Y = (float)Math.Round(point.Y * myGraphics.DpiY / 2540);
                if (minX > point.X)
                {
                    minX = point.X;
                }
                if (minY > point.Y)
                {
                    minY = point.Y;
                }
                if (maxX < point.X)
                {
                    maxX = point.X;
                }
                if (maxY < point.Y)
                {
                    maxY = point.Y;
                }
                //性能データ
                if (data.PacketPropertyCount == 4)
                {
                    //ペン反転
                    if ((data[i + 3] & 0x2) == 0x2 && isReverse == false)
                    {
                        //反転モード開始
                        //消しゴムサイズに変更
                        if (OnPenReverse != null)
                        {
                            PenReverseEventArgs pe = new PenReverseEventArgs();
                            pe.NewStatus = PenReverseEventArgs.PenStatusTypes.ReversePenIn;
                            // Only when a fourth value is present is its 0x2 bit read as the
                            // inverted-pen flag; on the change to inverted the handler supplies
                            // the eraser size.
                            _penSize = OnPenReverse.Invoke(this, pe);
                        }
                        // Set even when no handler is attached, so the transition is still counted
                        // only once.
                        isReverse = true;
                    }
                    else if ((data[i + 3] & 0x2) == 0 && isReverse == true)
                    {
                        //反転モード終了
                        //通常のペンに戻す
                        if (OnPenReverse != null)
                        {
                            PenReverseEventArgs pe = new PenReverseEventArgs();
                            pe.NewStatus = PenReverseEventArgs.PenStatusTypes.ReversePenOut;
                            _penSize = OnPenReverse.Invoke(this, pe);
                        }
                        isReverse = false;
                    }
                }
                // A failed draw is skipped silently, and prevPoint still moves on to the new
                // point.
                try
                {
                    lock (LockObject)
                    {
                        // Clears the 100-pixel square centred on the previous position.
                        myGraphics.FillRectangle(Brushes.Transparent, prevPoint.X - 50, prevPoint.Y - 50, 100, 100);
                        // While Alt is held, a cross with 5-pixel arms is drawn whatever HideMode
                        // says.
                        if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                        {
                            myGraphics.DrawLine(Pens.Black, point.X - 5, point.Y, point.X + 5, point.Y);
                            myGraphics.DrawLine(Pens.Black, point.X, point.Y - 5, point.X, point.Y + 5);
                        }
                        else
                        {
                            if (!HideMode)
                            {
                                if (UseOldCursor)
                                {
                                    // The older style is a plain black circle with diameter
                                    // _penSize, drawn without reading CanvasImage.
                                    myGraphics.DrawEllipse(Pens.Black, point.X - _penSize / 2, point.Y - _penSize / 2, _penSize, _penSize);
                                }
                                else
                                {
                                    // drawCursor takes LockObject again; Monitor locks are
                                    // re-entrant on the same thread, so the nested lock does not
                                    // block.
                                    drawCursor((int)point.X, (int)point.Y);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                prevPoint = point;
            }
            if (OnUpdate != null)
            {
                UpdateEventArgs e = new UpdateEventArgs();
                // Example: previous (100,100) and one new point (170,90) give min (50,50), max
                // (170,150), so the rectangle is (50,50) sized 120 by 100.
                e.RefreshArea = new Rectangle((int)minX, (int)minY, (int)(maxX - minX), (int)(maxY - minY));
                OnUpdate.Invoke(this, e);
            }
        }

        /// <summary>
        /// Pen-down packets follow the same erase, draw and report steps as hover packets, but the
        /// inversion bit is not examined here.
        /// </summary>
        public void Packets(RealTimeStylus sender, PacketsData data)
        {
            float minX = prevPoint.X - 50;
            float minY = prevPoint.Y - 50;
            float maxX = prevPoint.X + 50;
            float maxY = prevPoint.Y + 50;
            for (int i = 0; i < data.Count; i += data.PacketPropertyCount)
            {
                PointF point = new PointF(data[i], data[i + 1]);
                // The (int) cast makes the pixel coordinate whole before it is stored back into
                // the float.
                point.X = (int)Math.Round(point.X * myGraphics.DpiX / 2540);
                point.Y = (int)Math.Round(point.Y * myGraphics.DpiY / 2540);
                if (DrawLogicVersion == 1)
                {
                    point.X = (int)point.X;
                    point.Y = (int)point.Y;
                }
                if (minX > point.X)
                {
                    minX = point.X;
                }
                if (minY > point.Y)
                {
                    minY = point.Y;
                }
                if (maxX < point.X)
                {
                    maxX = point.X;
                }
                if (maxY < point.Y)
                {
                    maxY = point.Y;
                }
                try
                {
                    lock (LockObject)
                    {
                        myGraphics.FillRectangle(Brushes.Transparent, prevPoint.X - 50, prevPoint.Y - 50, 100, 100);
                        if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                        {
                            myGraphics.DrawLine(Pens.Black, point.X - 5, point.Y, point.X + 5, point.Y);
                            myGraphics.DrawLine(Pens.Black, point.X, point.Y - 5, point.X, point.Y + 5);
                        }
                        else
                        {
                            if (!HideMode)
                            {
                                if (UseOldCursor)
                                {
                                    myGraphics.DrawEllipse(Pens.Black, point.X - _penSize / 2, point.Y - _penSize / 2, _penSize, _penSize);
                                }
                                else
                                {
                                    drawCursor((int)point.X, (int)point.Y);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                prevPoint = point;
            }
            if (OnUpdate != null)
            {
                UpdateEventArgs e = new UpdateEventArgs();
                // Built from the same bounds as in InAirPackets, covering the old square and every
                // new point of the batch.
                e.RefreshArea = new Rectangle((int)minX, (int)minY, (int)(maxX - minX), (int)(maxY - minY));
                OnUpdate.Invoke(this, e);
            }
        }

        /// <summary>
        /// Draws the cursor outline at pixel (x,y), lightening each outline pixel whose background
        /// on CanvasImage is dark, so the outline stays visible over dark strokes.
        /// </summary>
        private void drawCursor(int x, int y)
        {
            // Stage marker for the error report: 0 while the outline bitmap is built, 1 once work
            // on the background copy starts.
            int at = 0;
            try
            {
                // Adds a 1-pixel margin on each side: with _penSize 10 and x 100, sx is 94 and the
                // width is 12.
                int sx = (int)(x - _penSize / 2) - 1;
                int sy = (int)(y - _penSize / 2) - 1;
                int width = (int)_penSize + 2, height = (int)_penSize + 2;

                // Keeps the bitmap at least 1 pixel wide and high when _penSize is -2 or less.
                if (width <= 0) { width = 1; }
                if (height <= 0) { height = 1; }
                lock (LockObject)
                {
                    //カーソル作成
                    Bitmap base_img = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    using (Graphics base_gra = Graphics.FromImage(base_img))
                    {
                        base_gra.Clear(Color.Transparent);
                        base_gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        // Drawn at (1,1) inside the margin, so the circle spans exactly _penSize
                        // and its anti-aliased edge fits within the bitmap.
                        base_gra.DrawEllipse(Pens.Black, 1, 1, _penSize, _penSize);
                    }
                    BitmapUtility baseBU = new BitmapUtility();
                    baseBU.GetPixelArea(base_img, 0, 0, width, height);
                    //カーソル背景作成
                    at = 1;
                    Bitmap canvasbase_img = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    using (Graphics canvasbase_gra = Graphics.FromImage(canvasbase_img))
                    {
                        // Copies the same screen area of CanvasImage, pixel for pixel, to compare
                        // against the outline.
                        canvasbase_gra.DrawImage(CanvasImage, new Rectangle(0, 0, width, height), new Rectangle(sx, sy, width, height), System.Drawing.GraphicsUnit.Pixel);
                    }
                    BitmapUtility background_img = new BitmapUtility();
                    background_img.GetPixelArea(canvasbase_img, 0, 0, width, height);
                    //描画
                    for (int yy = 0; yy < base_img.Height; yy++)
                    {
                        for (int xx = 0; xx < base_img.Width; xx++)
                        {
                            //カーソル画像が透明でない
                            Color bc = baseBU.GetPixcel(xx, yy);
                            // Only visible outline pixels are recoloured; transparent ones stay
                            // transparent.
                            if (bc.A > 0)
                            {
                                Color bkc = background_img.GetPixcel(xx, yy);
                                // Background brightness is the integer mean of R, G and B:
                                // (100,120,140) gives 120, below 128, so it counts as dark.
                                if (((bkc.R + bkc.G + bkc.B) / 3) < 128)
                                {
                                    // Each channel becomes 230 minus its value, floored at 0, and
                                    // the alpha is kept: a black outline pixel (0,0,0) turns light
                                    // grey (230,230,230).
                                    int rc = 230 - bc.R;
                                    rc = (rc < 0) ? 0 : rc;
                                    int gc = 230 - bc.G;
                                    gc = (gc < 0) ? 0 : gc;
                                    int bbc = 230 - bc.B;
                                    bbc = (bbc < 0) ? 0 : bbc;
                                    Color wc = Color.FromArgb(bc.A, rc, gc, bbc);
                                    baseBU.SetPixcel(xx, yy, wc);
                                }
                            }
                        }
                    }
                    // Both pixel helpers are unlocked before base_img is drawn onto the overlay.
                    background_img.UnlockPixcelArea();
                    baseBU.UnlockPixcelArea();
                    //描画
                    myGraphics.DrawImage(base_img, sx, sy);
                    // Both bitmaps are created on each call and released here once drawn.
                    base_img.Dispose();
                    canvasbase_img.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The report includes the pen position, the working pen size and the stage marker,
                // which are enough to rerun the failing case.
                MessageBox.Show("処理できないエラーが発生しました。ご迷惑をおかけしてしまい申し訳ございません。@sample_author_jpにお知らせください\n\n【バージョン】\n" + Application.ProductVersion + "\n\n【エラー内容】\n" + ex.Message + "\n\n【スタックトレース】\n" + ex.StackTrace + "\n\n【パラメータ】\n" + x.ToString() + "," + y.ToString() + "," + _penSize.ToString() + "," + at.ToString());
            }
        }

        /// <summary>
        /// Erases the last cursor square when the stylus leaves range, so no stale cursor stays on
        /// the overlay.
        /// </summary>
        public void StylusOutOfRange(RealTimeStylus sender, StylusOutOfRangeData data)
        {
            try
            {
                lock (LockObject)
                {
                    myGraphics.FillRectangle(Brushes.Transparent, prevPoint.X - 50, prevPoint.Y - 50, 100, 100);
                }
            }
            catch
            {
            }
            if (OnUpdate != null)
            {
                //マウスを離したポイントを再描画する
                UpdateEventArgs e = new UpdateEventArgs();
                // RefreshArea is left unset here, unlike in the packet handlers.
                OnUpdate.Invoke(this, e);
            }
        }
        /// <summary>
        /// Contact needs no cursor change; pen-down movement arrives through Packets.
        /// </summary>
        public void StylusDown(RealTimeStylus sender, StylusDownData data)
        {
        }
        public void StylusUp(RealTimeStylus sender, StylusUpData data)
        {
        }
    }
}
