using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Common;
using MastodonLib;

namespace TegakiDat
{
    /// <summary>
    /// Mastodonのインスタンスごとに登録したクライアントキー。
    /// TEGAKIDrawAndTweet/mastodonkeys.json に保存し、最初に使うときに読み込む
    /// </summary>
    static class MastodonServiceKeys
    {
        private static Dictionary<string, MastodonClientKeys> _clientKeys;

        private static string KeysFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "mastodonkeys.json");
            }
        }

        /// <summary>
        /// 登録済みのキー (未登録のインスタンスは KeyNotFoundException)
        /// </summary>
        public static Dictionary<string, MastodonClientKeys> ClientKeys
        {
            get
            {
                if (_clientKeys == null)
                {
                    _clientKeys = File.Exists(KeysFile) ? JsonUtility.JsonFileRead<Dictionary<string, MastodonClientKeys>>(KeysFile) : new Dictionary<string, MastodonClientKeys>();
                }
                return _clientKeys;
            }
        }

        /// <summary>
        /// インスタンスのキーを返す。まだなければアプリを登録して保存する
        /// </summary>
        public static async Task<MastodonClientKeys> Register(string instance)
        {
            MastodonClientKeys keys;
            if (ClientKeys.TryGetValue(instance, out keys))
            {
                return keys;
            }
            var client = await new MastodonClient(instance).RegisteringClient("TEGAKIDrawAndTweet", OAuthScope.read | OAuthScope.write);
            keys = new MastodonClientKeys();
            keys.ClientId = client.ClientId;
            keys.ClientSecret = client.ClientSecret;
            ClientKeys[instance] = keys;
            Directory.CreateDirectory(Path.GetDirectoryName(KeysFile));
            JsonUtility.JsonFileWrite(ClientKeys, KeysFile);
            return keys;
        }
    }

    [DataContract]
    public class MastodonClientKeys
    {
        [DataMember]
        public string ClientId;
        [DataMember]
        public string ClientSecret;
    }
}
