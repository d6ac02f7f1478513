// twitter_text.Regex の代わり (外部ライブラリ twitter-text)。extractor.cs が使うメンバーだけを持つ。
// frmPost は using twitter_text と using System.Text.RegularExpressions を並べて Regex.IsMatch を呼ぶので、
// 名前空間 twitter_text の直下に Regex を置くと曖昧 (CS0104) になる。そこで名前空間 twitter_text の中に
// クラス twitter_text を置き、その入れ子に Regex を置く。extractor (名前空間 twitter_text の中) の
// twitter_text.Regex はこのクラスを指し、frmPost の Regex は System.Text.RegularExpressions.Regex のまま。
namespace twitter_text
{
    public static class twitter_text
    {
        public static class Regex
        {
            /// <summary>
            /// @screen_name (グループ2がユーザー名)
            /// </summary>
            public static readonly System.Text.RegularExpressions.Regex EXTRACT_MENTIONS = new System.Text.RegularExpressions.Regex("(^|[^a-zA-Z0-9_])[@＠]([a-zA-Z0-9_]{1,20})");
            public const int EXTRACT_MENTIONS_GROUP_USERNAME = 2;

            /// <summary>
            /// ユーザー名の直後に続くとメンションにならないもの (さらに名前の文字、@、://)
            /// </summary>
            public static readonly System.Text.RegularExpressions.Regex SCREEN_NAME_MATCH_END = new System.Text.RegularExpressions.Regex("^(?:[@＠a-zA-Z0-9_]|://)");

            /// <summary>
            /// http/https の URL (グループ1がURL)。末尾の句読点は含めない
            /// </summary>
            public static readonly System.Text.RegularExpressions.Regex VALID_URL = new System.Text.RegularExpressions.Regex(@"(https?://[-a-zA-Z0-9._~:/?#\[\]@!$&'()*+,;=%]*[-a-zA-Z0-9_~/#=%&+])");
            public const int VALID_URL_GROUP_URL = 1;
        }
    }
}
