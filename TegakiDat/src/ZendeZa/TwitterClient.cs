/*
 * Uploads one image file as a signed multipart POST using OAuth 1.0a with HMAC-SHA1. UploadMedia
 * builds the oauth_ parameters, and GetBaseString and GetSignature turn them into a signature
 * keyed by the two secrets. GetOAuthHeader then writes the parameters and signature into the
 * Authorization header. The file follows in a multipart body whose total length is computed before
 * any bytes are written. The four credentials are fixed at construction, and the response text is
 * written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZendeZa
{
    internal class TwitterClient
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;
        private readonly string accessToken;
        private readonly string accessTokenSecret;

        public TwitterClient(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.accessToken = accessToken;
            this.accessTokenSecret = accessTokenSecret;
        }

        public void UploadMedia(string filePath)
        {
            string url = "https://upload.twitter.com/1.1/media/upload.json";
            var parameters = new Dictionary<string, string>()
        {
            { "oauth_consumer_key", consumerKey },
            { "oauth_token", accessToken },
            { "oauth_signature_method", "HMAC-SHA1" },
            { "oauth_timestamp", GetTimestamp() },
            { "oauth_nonce", GetNonce() },
            { "oauth_version", "1.0" }
        };

            // Only the oauth_ parameters enter the signature, because under OAuth 1.0 the fields
            // of a multipart body are not part of the signature base string.
            string signature = GetSignature("POST", url, parameters);
            string oauthHeader = GetOAuthHeader(parameters, signature);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Headers.Add("Authorization", oauthHeader);
            // The boundary reuses the epoch timestamp; each delimiter in the body is this string
            // with "--" in front.
            string boundary = "------------------------" + GetTimestamp();
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.KeepAlive = true;

            // ファイルデータの準備
            StringBuilder formData = new StringBuilder();
            formData.Append("--" + boundary + "\r\n");
            // The filename is written as-is into the part header. GetContentType throws before
            // anything is sent when the extension is unsupported.
            formData.Append("Content-Disposition: form-data; name=\"media\"; filename=\"" + Path.GetFileName(filePath) + "\"\r\n");
            formData.Append("Content-Type: " + GetContentType(filePath) + "\r\n\r\n");

            MemoryStream byteMedia = new MemoryStream(File.ReadAllBytes(filePath));
            // The header part is UTF-8, so the length below counts encoded bytes: a non-ASCII
            // filename adds more than one byte per character.
            byte[] data = Encoding.UTF8.GetBytes(formData.ToString());
            // The closing delimiter ends with "--" to mark the end of the multipart body, and is
            // counted in the length too.
            byte[] closing = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

            // The three writes below must add up to exactly this value, since HttpWebRequest
            // checks the written byte count against ContentLength.
            request.ContentLength = data.Length + byteMedia.Length + closing.Length;

            // データの送信
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(data, 0, data.Length);
                byte[] buffer = new byte[8192];
                int bytesRead;
                // Copies the file in 8 KB chunks between the header part and the closing
                // delimiter.
                while ((bytesRead = byteMedia.Read(buffer, 0, buffer.Length)) > 0)
                {
                    requestStream.Write(buffer, 0, bytesRead);
                }
                requestStream.Write(closing, 0, closing.Length);
            }

            // GetResponse throws WebException for an error status, so only a successful reply
            // reaches the console.
            using (Stream responseStream = request.GetResponse().GetResponseStream())
            using (StreamReader reader = new StreamReader(responseStream))
            {
                string response = reader.ReadToEnd();
                Console.WriteLine(response); // レスポンスを出力
            }
        }

        private string GetNonce()
        {
            byte[] bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            // Four random bytes are read as an unsigned number, reduced modulo 9876599 and raised
            // by 123400, giving a decimal nonce from 123400 to 9999998.
            return (123400 + (int)(BitConverter.ToUInt32(bytes, 0) % (9999999 - 123400))).ToString();
        }

        private string GetTimestamp()
        {
            // Whole seconds since the Unix epoch in UTC, truncated toward zero.
            return ((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

        private string GetSignature(string httpMethod, string url, Dictionary<string, string> parameters)
        {
            var baseString = GetBaseString(httpMethod, url, parameters);
            // The key is the percent-encoded consumer secret and token secret joined by "&"; the
            // HMAC-SHA1 digest of the base string is returned in Base64.
            var signingKey = Uri.EscapeDataString(consumerSecret) + "&" + Uri.EscapeDataString(accessTokenSecret);

            using (var hasher = new HMACSHA1(Encoding.ASCII.GetBytes(signingKey)))
            {
                return Convert.ToBase64String(hasher.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
        }

        private string GetBaseString(string httpMethod, string url, Dictionary<string, string> parameters)
        {
            // パラメータを正しくエンコードする
            var parameterString = string.Join("&", parameters
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value))
                .OrderBy(p => p));

            // The whole URL is lowercased. The method, the URL and the joined parameter string are
            // joined with "&", and the URL and parameter string are percent-encoded first, so the
            // parameter string ends up encoded twice.
            var encodedUrl = Uri.EscapeDataString(url.ToLower());
            return httpMethod.ToUpper() + "&" + encodedUrl + "&" + Uri.EscapeDataString(parameterString);
        }

        private string GetOAuthHeader(Dictionary<string, string> parameters, string signature)
        {
            // The oauth_ entries are copied into a new dictionary, so adding oauth_signature
            // leaves the caller's parameters unchanged.
            var oauthParams = parameters
                .Where(p => p.Key.StartsWith("oauth_"))
                .ToDictionary(p => p.Key, p => p.Value);

            oauthParams["oauth_signature"] = signature;

            // パラメータリストを作成
            var parameterList = oauthParams
                .OrderBy(p => p.Key)
                .Select(p => Uri.EscapeDataString(p.Key) + "=\"" + Uri.EscapeDataString(p.Value) + "\"")
                .ToList();

            return "OAuth " + string.Join(", ", parameterList);
        }


        private string GetContentType(string filePath)
        {
            // Extensions are matched case-sensitively, so ".JPG" or any other extension reaches
            // the default branch and throws ArgumentException.
            switch (Path.GetExtension(filePath))
            {
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".png":
                    return "image/png";
                case ".gif":
                    return "image/gif";
                default:
                    throw new ArgumentException("Invalid file type");
            }
        }
    }


}
