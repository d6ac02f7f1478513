/*
 * Holds an OAuth access token and its secret as a plain pair of settable strings.
 */
namespace OAuth
{
    public class Token
    {
        #region プロパティ定義
        public string AccessToken { get; set; }

        public string AccessTokenSecret { get; set; }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Token()
        {
            // Both start as empty strings rather than null.
            this.AccessToken = "";
            this.AccessTokenSecret = "";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="token">AccessTokenキー</param>
        /// <param name="tokenSecret">AccessTokenシークレットキー</param>
        public Token(string token, string tokenSecret)
        {
            // Values are stored as given, null included.
            this.AccessToken = token;
            this.AccessTokenSecret = tokenSecret;
        }
    }
}
