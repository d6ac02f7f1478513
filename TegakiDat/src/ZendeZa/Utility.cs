/*
 * Static helpers for the UI: a winmm PlaySound import with its flag values, Color to #RRGGBB text,
 * TypeConverter-based string conversion, and regex extraction of @names and " to ..." text. There
 * is also a plain GET download and a helper that opens a URL in a browser. That helper adds a
 * default scheme and can follow redirects to show the final address for confirmation. Then it
 * starts either the default handler or a given browser.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Drawing;
using System.Text.RegularExpressions;

using Common;

namespace ZendeZa
{
	public class Utility
	{
		/// <summary>
		/// サウンドプレイで使用するフラグ
		/// </summary>
		public enum PlaySoundFlags : int
		{
			/// <summary>
			/// Win32 PlaySound flag values, combined with | for fdwSound; SND_ASYNC returns at once
			/// while SND_SYNC waits until playback ends.
			/// </summary>
			SND_SYNC = 0x0000,
			SND_ASYNC = 0x0001,
			SND_NODEFAULT = 0x0002,
			SND_MEMORY = 0x0004,
			SND_LOOP = 0x0008,
			SND_NOSTOP = 0x0010,
			SND_NOWAIT = 0x00002000,
			SND_ALIAS = 0x00010000,
			SND_ALIAS_ID = 0x00110000,
			SND_FILENAME = 0x00020000,
			SND_RESOURCE = 0x00040004,
			SND_PURGE = 0x40,
			SND_APPLICATION = 0x80
		}
		/// <summary>
		/// CharSet.Auto binds to the Unicode entry point on NT-based Windows; the call returns true
		/// when the sound was played.
		/// </summary>
		[DllImport("winmm.dll", EntryPoint = "PlaySound", CharSet = CharSet.Auto)]
		public static extern bool PlaySound(string pszSound, IntPtr hmod, PlaySoundFlags fdwSound);

		/// <summary>
		/// 色を16進数で変換
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static string ColorToHexCode(Color color)
		{
			// Alpha is dropped; Color.FromArgb(255, 128, 0) gives #FF8000.
			return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
		}

		/// <summary>
		/// 値をString型へ変換する
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="value">変換する値</param>
		/// <returns>変換する値（Stringへ変換後）</returns>
		public static string ConvertToString<T>(T value)
		{
			var cvt = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
			// The converter registered for T does the work; a type without a string conversion
			// throws NotSupportedException.
			return cvt.ConvertToString(value);
		}

		/// <summary>
		/// 値をString型から変換する
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="value">変換する値（Stringが想定）</param>
		/// <returns>変換する値（型Tへ変換後）</returns>
		public static T ConvertFromString<T>(string value)
		{
			var cvt = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
			// Text the converter cannot parse throws instead of returning a default value.
			return (T)cvt.ConvertFromString(value);
		}

		/// <summary>
		/// 文字列の中から@から始まるユーザーIDを返す
		/// </summary>
		/// <param name="text">対象の文字列</param>
		/// <returns></returns>
		public static System.Text.RegularExpressions.MatchCollection UserIDMatches(string text)
		{
			// Each match includes the @: "hi @abc_1 and @x!" gives @abc_1 and @x.
			Regex regex = new Regex("(@[a-zA-Z0-9_]+)", RegexOptions.IgnoreCase);
			return regex.Matches(text);
		}

		/// <summary>
		/// 文字列の中からtoから始まる以降の文字列を返す
		/// </summary>
		/// <param name="text">対象の文字列</param>
		/// <returns></returns>
		public static MatchCollection ToMatches(string text)
		{
			// A space must come before "to", and the match runs to the end of the line: "hello to
			// you" matches " to you", with group 1 "to you". IgnoreCase also accepts "TO".
			Regex regex = new Regex(" (to .*)", RegexOptions.IgnoreCase);
			return regex.Matches(text);
		}

		/// <summary>
		/// ブラウザでURLを開く
		/// </summary>
		/// <param name="owner">親のウィンドウ</param>
		/// <param name="url">開きたいURL</param>
		/// <param name="isCheckUrl">開く前にURLをチェックするかどうか</param>
		/// <param name="webBrowser">ブラウザのパス</param>
		public static void OpenUrlOnBrowser(IWin32Window owner, string url, bool isCheckUrl, string webBrowser)
		{
			string buf_url = url.Trim();

			if (!Regex.IsMatch(buf_url, @"^http(s)?://"))
			{
				buf_url = "http://" + buf_url;
			}

			if (isCheckUrl == true)
			{
				// URLの短縮を確認する
				HttpWebRequest request;
				HttpWebResponse response;
				try
				{
					request = (HttpWebRequest)WebRequest.Create(buf_url);
					request.AllowAutoRedirect = true;
					request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
					// Redirects are followed within an 800 ms timeout, so a shortened link
					// resolves to its target.
					request.Timeout = 800;
					response = (HttpWebResponse)request.GetResponse();
					var New_URL = response.ResponseUri.AbsoluteUri;
					response.Close();
					if (buf_url != New_URL)
					{
						if (MessageBox.Show(owner, "次のURLを開きます。\n" + New_URL + "\nよろしいですか？", "確認",
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
						{
							return;
						}
					}
				}
				catch
				{
					// Timeouts and other request failures still ask, showing the URL as typed.
					if (MessageBox.Show(owner, "次のURLを開きます。\n" + buf_url + "\nよろしいですか？", "確認",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
					{
						return;
					}
				}
			}

			try
			{
				// An empty path hands the URL to the shell's default handler; otherwise the URL is
				// quoted as one argument, with quotes inside it turned into %22 so they cannot end
				// the argument.
				if (webBrowser == "")
				{
					System.Diagnostics.Process.Start(buf_url);
				}
				else
				{
					System.Diagnostics.Process.Start(webBrowser, "\"" + buf_url.Replace("\"", "%22") + "\"");
				}
			}
			catch (Exception e)
			{
				// Start failures are shown in a message box together with the URL instead of
				// propagating.
				MessageBox.Show(e.Message + "\r\n" + buf_url);
			}
		}

		/// <summary>
		/// 指定したURLからHTMLを取得する
		/// </summary>
		/// <param name="get_original_url"></param>
		/// <returns></returns>
		public static string DownloadData(string get_original_url)
		{
			// The body is decoded by StreamReader as UTF-8 unless a byte order mark says
			// otherwise; request failures reach the caller as WebException.
			string strResult = "";

			// 要求するアドレスを指定してHttpWebRequestをインスタンス化
			HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(get_original_url);

			// getメソッドを設定する
			req.Method = "get";

			//コンテンツが圧縮されていて、自動的に解凍する設定にする
			req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

			// サーバーからの応答を受信するためのStreamReaderを作成 (応答ストリーム、ストリームリーダーは using で閉じる)
			using (WebResponse res = req.GetResponse())
			using (StreamReader sr = new StreamReader(res.GetResponseStream()))
			{
				// 応答を最後まで読み込む
				strResult = sr.ReadToEnd();
			}

			return strResult;
		}
	}
}
