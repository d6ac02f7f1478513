using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Common;

namespace ZendeZa
{
    /// <summary>
    /// Twitterの設定
    /// </summary>
    [DataContract]
    public class TwitterConfiguration
    {
        /// <summary>
        /// Gets or Sets characters_reserved_per_media
        /// </summary>
        [DataMember]
        public int characters_reserved_per_media;

        /// <summary>
        /// Gets or Sets max_media_per_upload
        /// </summary>
        [DataMember]
        public int max_media_per_upload;

        /// <summary>
        /// Gets or Sets non_username_paths
        /// </summary>
        [DataMember]
        public List<string> non_username_paths;

        /// <summary>
        /// Gets or Sets photo_size_limit
        /// </summary>
        [DataMember]
        public int photo_size_limit;

        /// <summary>
        /// Gets or Sets short_url_length_https
        /// </summary>
        [DataMember]
        public int short_url_length_https;

        /// <summary>
        /// Gets or Sets short_url_length
        /// </summary>
        [DataMember]
        public int short_url_length;

        /// <summary>
        /// テキスト(json)からTwitterConfigurationオブジェクトを復元する
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static TwitterConfiguration ParseJson(string json)
        {
            // Deserializes the service configuration. Members that are missing from the JSON keep
            // 0 or null, because the data contract serializer runs no initializers.
            return JsonUtility.JsonDeserialize<TwitterConfiguration>(json);
        }
    }
}
