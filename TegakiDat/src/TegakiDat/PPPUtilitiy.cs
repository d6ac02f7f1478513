using System.IO;
using System.Net.Http;

namespace TegakiDat
{
    /// <summary>
    /// お絵かき掲示板 (PPP: / TEGAKI:) への投稿
    /// </summary>
    static class PPPUtilitiy
    {
        /// <summary>
        /// 画像と本文を掲示板に投稿し、新しい記事のURLを返す。断られたら例外
        /// </summary>
        /// <param name="boardUrl">掲示板のURL (アカウントのAccessToken)</param>
        /// <param name="password">掲示板のパスワード (アカウントのAccessTokenSecret)</param>
        /// <param name="deleteKey">削除キー (null なら送らない)</param>
        public static string Post(string boardUrl, string password, string text, string file, string deleteKey)
        {
            using (var client = new HttpClient())
            using (var content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(password), "password");
                content.Add(new StringContent(text), "text");
                if (deleteKey != null)
                {
                    content.Add(new StringContent(deleteKey), "deletekey");
                }
                content.Add(new ByteArrayContent(File.ReadAllBytes(file)), "image", Path.GetFileName(file));
                HttpResponseMessage response = client.PostAsync(boardUrl + "/post", content).Result;
                response.EnsureSuccessStatusCode();
                return response.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
