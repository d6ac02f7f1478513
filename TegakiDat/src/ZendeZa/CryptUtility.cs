/*
 * Encrypts strings with DES and decrypts them back, carrying the ciphertext as Base64 text. Both
 * directions derive the key and the IV from the same UTF-8 key string through ResizeBytesArray, so
 * decryption reverses encryption when it is given the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZendeZa
{
	internal class CryptUtility
	{

// 暗号化用やつ

		/// <summary>
		/// 暗号化
		/// </summary>
		/// <param name="str"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static String EncryptString(String str, String key)
		{
			var encStrBytes = Encoding.UTF8.GetBytes(str);
			var encryptKeyBytes = Encoding.UTF8.GetBytes(key);

			var crypt = new DESCryptoServiceProvider();
			// Key and IV are built from the same key bytes, each sized to the provider's default
			// length (8 bytes for DES).
			crypt.Key = ResizeBytesArray(encryptKeyBytes, crypt.Key.Length);
			crypt.IV  = ResizeBytesArray(encryptKeyBytes, crypt.IV.Length);

			var inms  = new MemoryStream();
			var trans = crypt.CreateEncryptor();
			var cs    = new CryptoStream(inms, trans, CryptoStreamMode.Write);

			cs.Write(encStrBytes, 0, encStrBytes.Length);
			// This writes the padded final block, so it must run before ToArray.
			cs.FlushFinalBlock();

			var encBytes = inms.ToArray();

			cs.Close();
			inms.Close();

			return Convert.ToBase64String(encBytes);
		}

		/// <summary>
		/// 複合化
		/// </summary>
		/// <param name="str"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static String DecryptString(String str, String key)
		{
			// Any decryption failure, such as bad Base64, a wrong key or bad padding, also returns
			// "".
			if (str == "") return "";

			var decStr = "";
			try
			{
				var crypt = new DESCryptoServiceProvider();
				var encKeyBytes = Encoding.UTF8.GetBytes(key);
				crypt.Key = ResizeBytesArray(encKeyBytes, crypt.Key.Length);
				crypt.IV  = ResizeBytesArray(encKeyBytes, crypt.IV.Length);

				var inms  = new MemoryStream(Convert.FromBase64String(str));
				var trans = crypt.CreateDecryptor();
				var cs    = new CryptoStream(inms, trans, CryptoStreamMode.Read);
				var sr    = new StreamReader(cs, Encoding.UTF8);

				decStr = sr.ReadToEnd();
				sr.Close();
				cs.Close();
				inms.Close();
			}
			catch
			{
				decStr = "";
			}

			return decStr;
		}

		/// <summary>
		/// 長さを合わせる
		/// </summary>
		/// <param name="bytes"></param>
		/// <param name="newSize"></param>
		/// <returns></returns>
		private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
		{
			var newBytes = new byte[newSize];

			// 鍵の配列がデータの配列より小さい場合
			if (bytes.Length <= newSize)
			{
				// A short key is copied as a prefix and the rest stays zero: a 5-byte key becomes
				// those 5 bytes plus 3 zeros.
				for (var i = 0; i < bytes.Length; i++)
				{
					newBytes[i] = bytes[i];
				}
			}
			// 逆の場合
			else
			{
				// A long key is folded in by XOR, wrapping around: with 10 bytes into 8, bytes 8
				// and 9 are XORed into positions 0 and 1.
				var index = 0;
				for (var i = 0; i < bytes.Length; i++)
				{
					newBytes[index++] ^= bytes[i];
					if (index >= newBytes.Length) index = 0;
				}
			}
			return newBytes;
		}
	}
}
