/*
 * Builds OAuth 1.0 signed request URLs and header parameter strings on top of the base class's
 * GenerateSignature, timestamp and nonce helpers, and runs the token exchange over WebClient. The
 * flow is GetRequestToken, then CreateAuthorizeURL for the user to approve, then GetAccessToken
 * with the PIN as verifier. After that, CreateOAuthURL or CreateOAuthHeader sign each API call
 * with the access token. Every signing method gets the normalized URL and parameters back through
 * out arguments and appends the percent-encoded signature itself. Token responses are parsed by
 * position from form-encoded text.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using System.Runtime.Serialization.Json;

namespace OAuth
{
    /// <summary>
    /// OAuthを用いてWeb上のデータの操作を行うクラスです。
    /// </summary>
    /// <remarks>
    /// 使用方法：
    ///		1.GetRequestToken()		：リクエストトークンを取得する。
    ///		
    /// </remarks>
    public class OAuthUtility : OAuthBase
    {
        /// <summary>
        /// リクエストトークン取得用の署名付きURLを返す
        /// </summary>
        /// <param name="RequestTokenUrl"></param>
        /// <param name="ClientInfomation"></param>
        /// <returns></returns>
        public string CreateRequestTokenRequestURL(string RequestTokenUrl, ClientInfomation ClientInfomation)
        {
            string normalizedUrl;
            string normalizedRequestParameters;

            // No token or token secret exists yet, so both are null; a fresh timestamp and nonce
            // make every returned URL different even for the same inputs.
            string signature = this.GenerateSignature(new Uri(RequestTokenUrl), ClientInfomation.ConsumerKey, ClientInfomation.ConsumerKeySecret, null, null, "GET", this.GenerateTimeStamp(), this.GenerateNonce(), out normalizedUrl, out normalizedRequestParameters);

            // The signature is percent-encoded with the UTF-8 override below and appended as the
            // last query parameter.
            return normalizedUrl + "?" + normalizedRequestParameters + "&oauth_signature=" + this.UrlEncode(signature);
        }

        public string CreateAuthorizeURL(string AuthorizeURL, Token RequestToken)
        {
            // The authorize URL is not signed; it only carries the request token, percent-encoded,
            // for the user to open in a browser.
            return AuthorizeURL + "?oauth_token=" + this.UrlEncode(RequestToken.AccessToken);
        }

        public string CreateAccessTokenURL(string AccessToeknURL, string PinCode, Token RequestToken, ClientInfomation ClientInfo)
        {
            string normalizedUrl;
            string normalizedRequestParameters;

            // The method passed here is "Get" rather than "GET". oauth_verifier is signed with the
            // other parameters, so it is passed in the URL.
            string signature = this.GenerateSignature(new Uri(AccessToeknURL + "?oauth_verifier=" + this.UrlEncode(PinCode)), ClientInfo.ConsumerKey, ClientInfo.ConsumerKeySecret, RequestToken.AccessToken, RequestToken.AccessTokenSecret, "Get", this.GenerateTimeStamp(), this.GenerateNonce(), out normalizedUrl, out normalizedRequestParameters);

            return normalizedUrl + "?" + normalizedRequestParameters + "&oauth_signature=" + this.UrlEncode(signature); ;
        }


        public string CreateOAuthURL(string originalURL, string HttpMethod, Token AccessToken, ClientInfomation ClientInfo, Encoding encode)
        {
            string normalizedUrl;
            string normalizedRequestParameters;

            // In OAuth 1.0 the HTTP method is part of the signature base string, so the method
            // given here must be the one used to send the request; query parameters already in
            // originalURL are signed and come back in normalizedRequestParameters.
            string signature = this.GenerateSignature(new Uri(originalURL), ClientInfo.ConsumerKey, ClientInfo.ConsumerKeySecret, AccessToken.AccessToken, AccessToken.AccessTokenSecret, HttpMethod, this.GenerateTimeStamp(), this.GenerateNonce(), out normalizedUrl, out normalizedRequestParameters);
            return normalizedUrl + "?" + normalizedRequestParameters + "&oauth_signature=" + this.UrlEncode(signature);
        }

        /// <summary>
        /// 仕方なく作った。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string URLEncode(string value)
        {
            // Public wrapper so callers outside the class hierarchy can reach the protected UTF-8
            // encoder.
            return this.UrlEncode(value);
        }


        protected override string UrlEncode(string value)
        {
            StringBuilder result = new StringBuilder();
            byte[] bytes = Encoding.UTF8.GetBytes(value);

            int length = bytes.Length;
            for (int i = 0; i < length; i++)
            {
                int c = bytes[i];
                // Each UTF-8 byte below 128 that appears in the base class's unreservedChars
                // passes through; every other byte becomes % plus two uppercase hex digits. Bytes
                // of 128 or more are always encoded, so é (UTF-8 C3 A9) becomes %C3%A9.
                if (c < 128 && unreservedChars.IndexOf((char)c) != -1)
                {
                    result.Append((char)c);
                }
                else
                {
                    result.Append("%" + String.Format("{0:X2}", bytes[i]));
                }

            }

            return result.ToString();
        }

        public string CreateOAuthHeader(string httpMethod, string VerifyCredentialsURL, Token AccessToken, ClientInfomation ClientInfo)
        {
            string normalizedUrl;
            string normalizedRequestParameters;
            string signature = this.GenerateSignature(new Uri(VerifyCredentialsURL), ClientInfo.ConsumerKey, ClientInfo.ConsumerKeySecret, AccessToken.AccessToken, AccessToken.AccessTokenSecret, httpMethod, this.GenerateTimeStamp(), this.GenerateNonce(), out normalizedUrl, out normalizedRequestParameters);
            // Every '&' in the parameter list becomes ',', so oauth_nonce=n&oauth_signature=s
            // turns into oauth_nonce=n,oauth_signature=s, with values unquoted and no OAuth
            // prefix.
            return (normalizedRequestParameters + "&oauth_signature=" + this.UrlEncode(signature)).Replace("&", ",");
        }

        protected string UrlEncode(string value, System.Text.Encoding encode)
        {
            StringBuilder result = new StringBuilder();
            // Same byte-wise rule as the UTF-8 override, but the bytes come from the given
            // encoding.
            byte[] bytes = encode.GetBytes(value);

            int length = bytes.Length;
            for (int i = 0; i < length; i++)
            {
                int c = bytes[i];
                if (c < 128 && unreservedChars.IndexOf((char)c) != -1)
                {
                    result.Append((char)c);
                }
                else
                {
                    result.Append("%" + String.Format("{0:X2}", bytes[i]));
                }

            }

            return result.ToString();
        }

        public Token GetRequestToken(string RequestTokenUrl, ClientInfomation ClientInfomation)
        {
            string requestURL = this.CreateRequestTokenRequestURL(RequestTokenUrl, ClientInfomation);

            WebClient web = new WebClient();
            // DownloadData sends a GET; HTTP or network failures reach the caller as WebException.
            byte[] data = web.DownloadData(requestURL);
            string responseData = Encoding.UTF8.GetString(data);


            return this.getRequestTokenFromResult(responseData);
        }

        protected virtual Token getRequestTokenFromResult(string requestResult)
        {
            char[] delm = { '&', '=' };
            // Splitting on both '&' and '=' yields names and values in turn, so positions 1 and 3
            // are the first two values. For example, oauth_token=abc&oauth_token_secret=def&x=1
            // gives abc and def. The response must list token before secret and split into at
            // least four pieces, or an IndexOutOfRangeException is thrown.
            string[] arry = requestResult.Split(delm);
            Token token = new Token();

            token.AccessToken = arry[1];
            token.AccessTokenSecret = arry[3];

            return token;
        }


        public Token GetAccessToken(string AccessToeknURL, string PinCode, Token RequestToken, ClientInfomation ClientInfo)
        {
            // The request token and its secret sign this call, and the PIN travels as
            // oauth_verifier.
            string requestURL = this.CreateAccessTokenURL(AccessToeknURL, PinCode, RequestToken, ClientInfo);


            WebClient web = new WebClient();
            byte[] data = web.DownloadData(requestURL);
            string responseData = Encoding.UTF8.GetString(data);

            return this.getAccessTokenFromResult(responseData);
        }


        protected virtual Token getAccessTokenFromResult(string requestResult)
        {
            char[] delm = { '&', '=' };
            // Parsed by the same positional rule as the request token response.
            string[] arry = requestResult.Split(delm);
            Token token = new Token();

            token.AccessToken = arry[1];
            token.AccessTokenSecret = arry[3];

            return token;
        }


    }
}
