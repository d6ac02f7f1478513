/*
 * Signs users in and fetches their profiles from Twitter or a Mastodon instance, then stores them
 * in a JSON settings file. Oauth runs the sign-in dialog, builds a UserSetting either straight
 * from the dialog's values (for "PPP:" and "TEGAKI:" instances) or through GetUserData, appends it
 * to setting.json under the ApplicationData folder, and saves the avatar beside it with
 * SaveWebImage. UserSetting is the stored record; its access-token secret is kept only in
 * encrypted form and decrypted each time the property is read.
 */
using ZendeZa;
using MastodonLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common;

namespace TegakiDat
{
    static class SNSServiceUtility
    {
        /// <summary>
        /// Chooses the service from instance and returns a filled UserSetting; network or parsing
        /// failures propagate to the caller.
        /// </summary>
        public static async Task<UserSetting> GetUserData(string instance, string AccessToken, string AccessTokenSecret)
        {
            UserSetting ret = new UserSetting();
            // Null, empty or "Twitter" selects the Twitter path; any other value is treated as a
            // Mastodon instance name.
            if (instance == null || instance == "" || instance == "Twitter")
            {
                ////Twitter API
                //ユーザー情報の取得
                TwitterUtility tu = new TwitterUtility(new OAuth.ClientInfomation("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET"));
                tu.AccessToken = new OAuth.Token(AccessToken, AccessTokenSecret);
                string url = tu.CreateVerifyCredentialsURL(); ;
                string ss = tu.DownloadData(url, 3, true);
                // The credentials response is a single user object, so it is wrapped in brackets
                // to reuse the list parser, and element 0 is taken.
                UserList myUer = UserList.ParseUserJson("[" + ss + "]");
                ret.UserID = myUer[0].Id.ToString();
                ret.UserName = myUer[0].Screen_name;
                ret.AccessToken = AccessToken;//暗号化しない
                ret.AccessTokenSecret = AccessTokenSecret;//暗号化する
                ret.ImageUrl = myUer[0].Profile_image_url;
            }
            else
            {
                var client = new MastodonClient(instance);
                MastodonClientKeys keys = MastodonServiceKeys.ClientKeys[instance];
                // On this path the value passed as AccessTokenSecret serves as the Mastodon access
                // token.
                client.AccessToken = AccessTokenSecret;
                Account me = await client.GetCurrentUser();
                ret.UserID = me.Id.ToString();
                ret.UserName = me.AccountName;
                ret.AccessToken = AccessToken;//暗号化しない
                ret.AccessTokenSecret = AccessTokenSecret;//暗号化する
                ret.ImageUrl = me.AvatarUrl;
                ret.InstanceName = instance;
            }
            return ret;
        }

        /// <summary>
        /// Downloads an image and saves it to fileName. The using order keeps the MemoryStream open
        /// until the Bitmap is disposed, which GDI+ requires for images decoded from a stream.
        /// </summary>
        public static void SaveWebImage(string url, string fileName)
        {
            using (WebClient web = new WebClient())
            using (MemoryStream ms = new MemoryStream(web.DownloadData(url)))
            using (System.Drawing.Bitmap img = new System.Drawing.Bitmap(ms))
            {
                img.Save(fileName);
            }
        }


        /// <summary>
        /// Returns the new user, or null when the dialog is not confirmed or any step up to writing
        /// the settings fails.
        /// </summary>
        public static async Task<UserSetting> Oauth(Form owner)
        {
            UserSetting ret = null;
            frmOAuth oauth = new frmOAuth("");
            oauth.ShowDialog(owner);
            if (oauth.DialogResult == DialogResult.OK)
            {
                // Per-user application data folder, created on first use.
                string appPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet");
                if (System.IO.Directory.Exists(appPath) == false)
                {
                    System.IO.Directory.CreateDirectory(appPath);
                }
                try
                {
                    UserSetting newUser;
                    // IndexOf equal to 0 means the instance name starts with the prefix. These
                    // services need no profile request: the screen name doubles as ID and name,
                    // and AccessToken serves as the base of the avatar URL.
                    if (oauth.InstanceName.IndexOf("PPP:") == 0)
                    {
                        newUser = new UserSetting();
                        newUser.InstanceName = oauth.InstanceName;
                        newUser.ServiceName = "PPP";
                        newUser.UserID = oauth.ScreenName;
                        newUser.UserName = oauth.ScreenName;
                        newUser.AccessToken = oauth.AccessToken.AccessToken;
                        newUser.AccessTokenSecret = oauth.AccessToken.AccessTokenSecret;//暗号化する
                        newUser.ImageUrl = (oauth.AccessToken.AccessToken + "/images/usericon.jpg");
                    }
                    else if (oauth.InstanceName.IndexOf("TEGAKI:") == 0)
                    {
                        newUser = new UserSetting();
                        newUser.InstanceName = oauth.InstanceName;
                        newUser.ServiceName = "TEGAKI";
                        newUser.UserID = oauth.ScreenName;
                        newUser.UserName = oauth.ScreenName;
                        newUser.AccessToken = oauth.AccessToken.AccessToken;
                        newUser.AccessTokenSecret = oauth.AccessToken.AccessTokenSecret;//暗号化する
                        newUser.DeleteKey = oauth.DeleteKey;
                        newUser.ImageUrl = (oauth.AccessToken.AccessToken + "/images/usericon.jpg");
                    }
                    else
                    {
                        // Other instances get their profile from the service.
                        newUser = await SNSServiceUtility.GetUserData(oauth.InstanceName, oauth.AccessToken.AccessToken, oauth.AccessToken.AccessTokenSecret);
                    }
                    Setting setting;
                    string file = System.IO.Path.Combine(appPath, "setting.json");
                    if (System.IO.File.Exists(file))
                    {
                        // Existing users are read back first so that the new one is appended
                        // rather than replacing the list.
                        setting = JsonUtility.JsonFileRead<Setting>(file);
                    }
                    else
                    {
                        setting = new Setting();
                    }
                    if (setting.Users == null)
                    {
                        setting.Users = new List<UserSetting>();
                    }
                    // No check for an existing entry, so authorising the same account twice stores
                    // it twice.
                    setting.Users.Add(newUser);
                    JsonUtility.JsonFileWrite(setting, file);

                    //画像保存処理
                    try
                    {
                        // The avatar is saved under the user ID with no extension; a failed
                        // download does not stop sign-in.
                        SNSServiceUtility.SaveWebImage(newUser.ImageUrl, Path.Combine(appPath, newUser.UserID));
                    }
                    catch
                    {
                    }
                    ret = newUser;
                }
                catch
                {
                    // Reached for failures in profile fetch, settings read or settings write.
                    MessageBox.Show("ユーザーデータの取得に失敗しました");
                    ret = null;
                }
            }
            // Disposed on both the OK and cancel paths once its values have been copied.
            oauth.Dispose();
            return ret;
        }
    }

    //設定クラス
    [DataContract]
    public class UserSetting
    {
        /// <summary>
        /// Only [DataMember] fields are written to setting.json; ImageUrl is not among them.
        /// </summary>
        [DataMember]
        public string ServiceName = "Twitter";
        [DataMember]
        public string InstanceName = "Twitter";
        [DataMember]
        public string AccessToken;
        /// <summary>
        /// Holds the secret in encrypted form; this is the only form that is serialised.
        /// </summary>
        [DataMember]
        private string AccessTokenSecretEncript;
        [DataMember]
        public string UserID;
        [DataMember]
        public string UserName;

        [DataMember]
        public string DeleteKey;

        //メモリ上のみで保持するプロパティ類
        public string ImageUrl;

        /// <summary>
        /// Each set encrypts into AccessTokenSecretEncript and each get decrypts it again, so
        /// callers only ever see plain text.
        /// </summary>
        public string AccessTokenSecret
        {
            get
            {
                return CryptUtility.DecryptString(AccessTokenSecretEncript, "YOUR_ENCRYPTION_KEY");
            }
            set
            {
                AccessTokenSecretEncript = CryptUtility.EncryptString(value, "YOUR_ENCRYPTION_KEY");
            }
        }
    }
}
