// OAuth.OAuthBase の代わり (外部ライブラリ)。OAuthUtility が使うメンバーだけを持つ。
// RFC 5849 の HMAC-SHA1 署名を作る。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace OAuth
{
    public class OAuthBase
    {
        /// <summary>
        /// エンコードしない文字 (RFC 3986 の unreserved)
        /// </summary>
        protected string unreservedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-_.~";

        private static readonly Random random = new Random();

        /// <summary>
        /// UNIX時間 (秒)
        /// </summary>
        public string GenerateTimeStamp()
        {
            return ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
        }

        public string GenerateNonce()
        {
            lock (random)
            {
                return random.Next(123400, 9999999).ToString();
            }
        }

        /// <summary>
        /// unreserved 以外の UTF-8 バイトを %XX にする
        /// </summary>
        protected virtual string UrlEncode(string value)
        {
            var result = new StringBuilder();
            // Encodes the UTF-8 bytes, so é becomes %C3%A9; the public OAuthBase tests and encodes
            // each char by its own code, giving %E9.
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                if (b < 128 && this.unreservedChars.IndexOf((char)b) != -1)
                {
                    result.Append((char)b);
                }
                else
                {
                    result.Append("%" + string.Format("{0:X2}", b));
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// URL自身のクエリと oauth_ パラメータから署名を作る
        /// </summary>
        public string GenerateSignature(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret, string httpMethod, string timeStamp, string nonce, out string normalizedUrl, out string normalizedRequestParameters)
        {
            var parameters = new List<KeyValuePair<string, string>>();
            // All query pairs of the URL are signed here, unescaped and then re-encoded; the
            // public OAuthBase leaves out query parameters whose names begin with oauth_.
            foreach (string pair in url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                parameters.Add(new KeyValuePair<string, string>(this.UrlEncode(Uri.UnescapeDataString(kv[0])), this.UrlEncode(kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "")));
            }
            parameters.Add(new KeyValuePair<string, string>("oauth_consumer_key", this.UrlEncode(consumerKey)));
            parameters.Add(new KeyValuePair<string, string>("oauth_nonce", this.UrlEncode(nonce)));
            parameters.Add(new KeyValuePair<string, string>("oauth_signature_method", "HMAC-SHA1"));
            parameters.Add(new KeyValuePair<string, string>("oauth_timestamp", this.UrlEncode(timeStamp)));
            // リクエストトークンの取得ではトークンなし
            if (!string.IsNullOrEmpty(token))
            {
                parameters.Add(new KeyValuePair<string, string>("oauth_token", this.UrlEncode(token)));
            }
            parameters.Add(new KeyValuePair<string, string>("oauth_version", "1.0"));

            normalizedUrl = url.Scheme.ToLowerInvariant() + "://" + url.Host.ToLowerInvariant();
            if (!url.IsDefaultPort)
            {
                normalizedUrl += ":" + url.Port;
            }
            normalizedUrl += url.AbsolutePath;
            normalizedRequestParameters = string.Join("&", parameters
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));

            string signatureBase = httpMethod.ToUpperInvariant() + "&" + this.UrlEncode(normalizedUrl) + "&" + this.UrlEncode(normalizedRequestParameters);
            string key = this.UrlEncode(consumerSecret) + "&" + this.UrlEncode(tokenSecret ?? "");
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signatureBase)));
            }
        }
    }
}
