using System.Drawing;

namespace TegakiDat
{
    /// <summary>
    /// カラーセット（名前とブラシ色・背景色）
    /// </summary>
    public class ColorStyleItem
    {
        public string Name;
        public Color ForeColor;
        public Color BackColor;

        public ColorStyleItem(string name, Color foreColor, Color backColor)
        {
            this.Name = name;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        /// <summary>
        /// メニュー用の見本画像（背景色の上にブラシ色の四角）
        /// </summary>
        public Bitmap GetColorImage()
        {
            var bmp = new Bitmap(24, 16);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(this.BackColor);
                using (var b = new SolidBrush(this.ForeColor))
                {
                    g.FillRectangle(b, 6, 4, 12, 8);
                }
                g.DrawRectangle(Pens.Gray, 0, 0, bmp.Width - 1, bmp.Height - 1);
            }
            return bmp;
        }
    }
}
