using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TegakiDat.Tests
{
    /// <summary>
    /// スタンドインの認証ページ
    /// </summary>
    static class StandInPage
    {
        /// <summary>
        /// 認証ページに表示された PIN / コード（&lt;code id="..."&gt;）を読む
        /// </summary>
        public static string CodeOnPage(string url, string id)
        {
            string html = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            // The id goes into the pattern unescaped. If nothing matches, Groups[1].Value is an
            // empty string.
            return Regex.Match(html, "<code id=\"" + id + "\">([^<]*)</code>").Groups[1].Value;
        }
    }
}
