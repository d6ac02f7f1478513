/*
 * Drives the drawing canvas end to end without real input. A CanvasRender is built over a
 * NoFlickPictureBox, and mouse events are raised on that box through reflection. A RealTimeStylus
 * turns those events into packets for a PenRender, which draws on layer 1, and a CursorRender,
 * which draws on layer 0. The pen, the cursor and the Dot helper all share the canvas LockObject.
 * The tests then read pixels back to check ink, eraser status, the cursor, undo, moving, saving
 * and restoring a work image.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TegakiDat;
using Xunit;

public class CanvasTests
{
    /// <summary>
    /// Expected blank and stroke colours, compared through ToArgb so that only the channel values
    /// count.
    /// </summary>
    static readonly Color Paper = Color.FromArgb(0xf0, 0xe0, 0xd6);
    static readonly Color Ink = Color.FromArgb(0x80, 0x00, 0x00);

    // frmMain と同じく、絵の大きさ + 24 の余白に拡大率を掛けたコントロール
    static CanvasRender NewCanvas(float dpi, out NoFlickPictureBox box)
    {
        // 640x480 picture plus a 24 pixel margin, scaled by the zoom and truncated, so a zoom of
        // 1.5 gives a 996x756 box.
        box = new NoFlickPictureBox { Width = (int)(664 * dpi), Height = (int)(504 * dpi) };
        return new CanvasRender(box, dpi);
    }

    // マウスの操作をコントロールに起こす (スタイラスの代わりはこれをペンのパケットにする)
    static void Mouse(Control c, string name, MouseButtons button, int x, int y)
    {
        // OnMouseDown, OnMouseMove and OnMouseUp are protected, so they are invoked by reflection
        // to raise the control's events with one click and no wheel delta.
        typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
    }

    /// <summary>
    /// Presses at x1, moves in 10 pixel steps while x stays at or below x2, then releases at x2.
    /// For 100 to 200 that is 11 moves; when x1 equals x2 it is a tap with a single move.
    /// </summary>
    static void Stroke(Control c, MouseButtons button, int x1, int x2, int y)
    {
        Mouse(c, "OnMouseDown", button, x1, y);
        for (int x = x1; x <= x2; x += 10)
        {
            Mouse(c, "OnMouseMove", button, x, y);
        }
        Mouse(c, "OnMouseUp", button, x2, y);
    }

    static void Dot(CanvasRender db, int x, int y)
    {
        // Holds the same lock the pen and cursor plugins were given, so this fill cannot
        // interleave with their drawing.
        lock (db.LockObject)
        {
            // A 5x5 square centred on (x, y), covering x-2 to x+2.
            db.GetLayerGraphics(1).FillRectangle(Brushes.Black, x - 2, y - 2, 5, 5);
        }
    }

    [Fact]
    public void StrokeThroughStylusReachesCanvas_EraserEndAndLeavingReachCursor()
    {
        NoFlickPictureBox box;
        var db = NewCanvas(1, out box);
        // The pen writes into layer 1, the picture. The cursor draws into layer 0, the overlay,
        // and reads layer 1 through CanvasImage to choose its look.
        var pen = new PenRender { TargetGraphics = db.GetLayerGraphics(1), LockObject = db.LockObject };
        var cursor = new CursorRender { TargetGraphics = db.GetLayerGraphics(0), LockObject = db.LockObject, CanvasImage = db.Layers[1] };
        var reverse = new List<int>();
        // Records every status the cursor reports, in order.
        cursor.OnPenReverse += (s, e) => { reverse.Add(e.NewStatus); return 10; };
        var rts = new RealTimeStylus(box);
        rts.SyncPluginCollection.Add(pen);
        rts.SyncPluginCollection.Add(cursor);

        // (150, 100) lies on the left-button stroke from x 100 to 200 at y 100, so it must change
        // from paper to ink.
        Assert.Equal(Paper.ToArgb(), db.Layers[1].GetPixel(150, 100).ToArgb());
        Stroke(box, MouseButtons.Left, 100, 200, 100);
        Assert.Equal(Ink.ToArgb(), db.Layers[1].GetPixel(150, 100).ToArgb());
        // スポイトは見えている色を読む
        Assert.Equal(Ink.ToArgb(), db.GetCombineImage(150, 100, 1, 1).GetPixel(0, 0).ToArgb());

        // 右ボタン = 消しゴム側: ペンBに替わり、離すと戻る
        Stroke(box, MouseButtons.Right, 100, 100, 300);
        // The right button counts as the eraser end: pressing reports ReversePenIn and releasing
        // reports ReversePenOut, and nothing else.
        Assert.Equal(new[] { PenReverseEventArgs.PenStatusTypes.ReversePenIn, PenReverseEventArgs.PenStatusTypes.ReversePenOut }, reverse);
        // NewStatus reaches handlers as an int, so the numeric value of ReversePenIn is pinned
        // here.
        Assert.Equal(2, PenReverseEventArgs.PenStatusTypes.ReversePenIn);

        // カーソルはコントロールを出ると消える
        Mouse(box, "OnMouseMove", MouseButtons.None, 300, 300);
        // A buttonless move to (300, 300) draws the cursor onto layer 0, leaving a visible pixel 5
        // pixels to the left. The leave event must clear that pixel back to alpha 0.
        Assert.NotEqual(0, db.Layers[0].GetPixel(295, 300).A);
        typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { System.EventArgs.Empty });
        Assert.Equal(0, db.Layers[0].GetPixel(295, 300).A);
    }

    // カーソルの明暗判定が使う画素の読み書きは、ロックした範囲の左上から数える
    // (24bpp の絵は 32bpp の別の領域に写してロックされ、行の幅はロックした幅になる)
    [Fact]
    public void PixelAreaReadsAndWritesInsideThePartLocked()
    {
        // The locked area starts at (2, 2), so area (1, 2) reads bitmap (3, 4), and writing area
        // (2, 3) lands on bitmap (4, 5) once the area is unlocked.
        using (var bmp = new Bitmap(10, 10, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
        {
            bmp.SetPixel(3, 4, Color.Red);
            var bu = new BitmapUtility();
            bu.GetPixelArea(bmp, 2, 2, 4, 4);
            Assert.Equal(Color.Red.ToArgb(), bu.GetPixcel(1, 2).ToArgb());
            bu.SetPixcel(2, 3, Color.Blue);
            bu.UnlockPixcelArea();
            Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(4, 5).ToArgb());
        }
    }

    [Fact]
    public void UndoStepsBackAndForward()
    {
        NoFlickPictureBox box;
        var db = NewCanvas(1, out box);
        // The snapshot holds the blank picture. The first Undo brings it back, and a second Undo
        // returns to the dotted state.
        db.AddUndoBuffer();
        Dot(db, 50, 50);
        db.Undo();
        Assert.Equal(Paper.ToArgb(), db.Layers[1].GetPixel(50, 50).ToArgb());
        db.Undo();
        Assert.Equal(Color.Black.ToArgb(), db.Layers[1].GetPixel(50, 50).ToArgb());
    }

    [Fact]
    public void MoveShiftsSnapshotByWholeDragDistance()
    {
        NoFlickPictureBox box;
        var db = NewCanvas(1, out box);
        Dot(db, 15, 100);
        // Each MoveCanvas offsets the snapshot taken here, not the previous move. The dot at (15,
        // 100) therefore ends at (45, 105) rather than (55, 105), and the intermediate spot (25,
        // 100) stays paper.
        db.InitMoveCanvas();
        db.MoveCanvas(10, 0);
        db.MoveCanvas(30, 5);
        Assert.Equal(Color.Black.ToArgb(), db.Layers[1].GetPixel(45, 105).ToArgb());
        // 空いた所は用紙の色、途中の位置には残らない
        Assert.Equal(Paper.ToArgb(), db.Layers[1].GetPixel(15, 100).ToArgb());
        Assert.Equal(Paper.ToArgb(), db.Layers[1].GetPixel(25, 100).ToArgb());
    }

    [Fact]
    public void SaveSizesWithAndWithoutBar()
    {
        NoFlickPictureBox box;
        // The canvas is at zoom 1.5, but the plain Save still writes a 640x480 image.
        var db = NewCanvas(1.5f, out box);
        string file = Path.GetTempFileName();
        db.Save(file);
        using (var bmp = new Bitmap(file))
        {
            Assert.Equal(new Size(640, 480), bmp.Size);
            Assert.Equal(Paper.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
        }
        // With the footer arguments, the width stays 640 and extra rows are added below the
        // picture. Row 479 is still paper and the last row is FooterBarColor.
        db.Save(file, true, "20-01-01 by @user", true);
        using (var bmp = new Bitmap(file))
        {
            Assert.Equal(640, bmp.Width);
            Assert.True(bmp.Height > 480);
            Assert.Equal(Paper.ToArgb(), bmp.GetPixel(639, 479).ToArgb());
            Assert.Equal(db.FooterBarColor.ToArgb(), bmp.GetPixel(639, bmp.Height - 1).ToArgb());
        }
        File.Delete(file);
    }

    // frmMain.readLastImage の規則: tmp.dat の幅が 640*拡大率 のときだけ SetImage で戻す
    [Fact]
    public void WorkImageRestoresAtSameZoom()
    {
        NoFlickPictureBox box;
        // SaveWithOutResize keeps the zoomed 960x720 size. A second canvas at the same zoom takes
        // it back pixel for pixel through SetImage.
        var db = NewCanvas(1.5f, out box);
        Dot(db, 100, 100);
        string file = Path.GetTempFileName();
        db.SaveWithOutResize(file);

        var db2 = NewCanvas(1.5f, out box);
        using (var bmp = new Bitmap(file))
        {
            Assert.Equal(640 * 1.5f, bmp.Width);
            Assert.Equal(480 * 1.5f, bmp.Height);
            db2.SetImage(bmp);
        }
        Assert.Equal(Color.Black.ToArgb(), db2.Layers[1].GetPixel(100, 100).ToArgb());
        Assert.Equal(db.Layers[1].GetPixel(500, 400), db2.Layers[1].GetPixel(500, 400));
        File.Delete(file);
    }
}
