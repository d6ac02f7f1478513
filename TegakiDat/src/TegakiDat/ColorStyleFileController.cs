using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TegakiDat
{
    /// <summary>
    /// カラーセットファイルの読み書き。1行に1セットで「名前[TAB]ブラシ色[TAB]背景色」(色はHTML形式)
    /// </summary>
    public static class ColorStyleFileController
    {
        /// <summary>
        /// 既定のカラーセットだけを書いたファイルを作る
        /// </summary>
        public static void CreateNewFile(string path)
        {
            var list = new List<ColorStyleItem>();
            list.Add(new ColorStyleItem("標準", Color.FromArgb(0x80, 0x00, 0x00), Color.FromArgb(0xf0, 0xe0, 0xd6)));
            WriteFile(path, list);
        }

        public static List<ColorStyleItem> ReadFile(string path)
        {
            var list = new List<ColorStyleItem>();
            foreach (var line in File.ReadAllLines(path))
            {
                var items = line.Split('\t');
                list.Add(new ColorStyleItem(items[0], ColorTranslator.FromHtml(items[1]), ColorTranslator.FromHtml(items[2])));
            }
            return list;
        }

        public static void WriteFile(string path, List<ColorStyleItem> list)
        {
            var lines = new List<string>();
            foreach (var csi in list)
            {
                lines.Add(csi.Name + "\t" + ColorTranslator.ToHtml(csi.ForeColor) + "\t" + ColorTranslator.ToHtml(csi.BackColor));
            }
            File.WriteAllLines(path, lines);
        }
    }
}
