/*
 * Posts a tweet with one attached image through TwitterUtility, optionally as a reply to another
 * tweet.
 */
using System.Collections.Generic;
using System.Linq;
using OAuth;
using System.Drawing.Imaging;
using ZendeZa;

namespace TegakiDat
{
    class TweetPoster
    {
        /// <summary>
        /// Twitterにツイートをする
        /// </summary>
        /// <param name="sendMessage"></param>
        /// <param name="file"></param>
        /// <param name="token"></param>
        /// <param name="inReplyToStatusID"></param>
        /// <returns></returns>
        public static string Send(string sendMessage, string file, Token token, string inReplyToStatusID, string PossiblySensitive)
        {
            // Each call builds a fresh client from the app credentials and the given user token.
            TwitterUtility tu = new TwitterUtility(new ClientInfomation("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET"));
            tu.AccessToken = token;
            List<string> imageFiles = new List<string>();
            imageFiles.Add(file);
            ulong irsID = 0;
            // An empty reply ID is passed on as 0; a null one is not equal to "" and reaches
            // ulong.Parse, which throws.
            if (inReplyToStatusID != "")
            {
                irsID = ulong.Parse(inReplyToStatusID);
            }
            return tu.SimpleSend(sendMessage, irsID, imageFiles.ToArray(), 3, PossiblySensitive);
        }
    }
}
