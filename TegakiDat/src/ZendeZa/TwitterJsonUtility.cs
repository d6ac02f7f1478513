/*
 * Maps Twitter API JSON onto data-contract classes and converts its text fields into .NET values.
 * TwitterJsonUtility turns Twitter's date strings and true/false strings into DateTime and bool,
 * and formats dates back. Status and User route their created_at members through it via private
 * string properties, so code works with DateTime while the wire form stays text. Status.CompareTo
 * orders posts newest first and then by Id, which is the order StatusList.Sort relies on.
 * SearchResult parses a search page and, in RefreshResult, replaces its metadata and merges the
 * new posts into its StatusList, asking for a ReadNext row that carries the next-page query.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Globalization;

namespace ZendeZa
{
    /// <summary>
    /// Json時に値取得をするときに十分安全な値を返す
    /// </summary>
    public static class TwitterJsonUtility
    {
        /// <summary>
        /// 文字列をBoolに変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool BoolParse(string value)
        {
            bool b;
            // bool.TryParse accepts true or false in any letter case with surrounding white space;
            // anything else, including null and empty text, gives false.
            if (bool.TryParse(value, out b))
            {
                return b;
            }
            return false;
        }

        /// <summary>
        /// Twitterの日付を日付に変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime ParseTwitterDateTime(string value)
        {
            // value must not be null. A comma marks the RFC 822 style form, which is parsed with
            // DateTime.Parse under the current culture and rewritten in Twitter's layout, so the
            // same ParseExact call below handles both forms.
            if (value.IndexOf(",") >= 0)
            {
                // RFC822に対応
                var provider = CultureInfo.InvariantCulture;
                // zz writes the hour offset with its sign, such as +09, and the literal 00 stands
                // in for the minutes, so only whole-hour offsets fit this layout.
                var format = "ddd MMM dd HH':'mm':'ss zz'00' yyyy";
                value = DateTime.Parse(value).ToString(format, provider);
            }
            var format2 = "ddd MMM dd HH':'mm':'ss zz'00' yyyy";
            // Text carrying the literal UTC instead of a numeric offset needs this matching
            // format, or ParseExact throws FormatException.
            if (value.IndexOf("UTC") >= 0)
            {
                format2 = "ddd MMM dd HH':'mm':'ss 'UTC' yyyy";
            }
            // With a numeric offset in the text, ParseExact converts the result to local time.
            // With the literal UTC the time is taken as UTC and converted the same way.
            return DateTime.ParseExact(
                  value,
                  format2,
                  DateTimeFormatInfo.InvariantInfo,
                  DateTimeStyles.AssumeUniversal
                );
        }

        /// <summary>
        /// 日付変換
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DateTimeToTwitterDateTime(DateTime value)
        {
            // The value is converted to UTC before the literal +0000 is written. ToUniversalTime
            // treats an unspecified kind as local, so the local value returned by
            // ParseTwitterDateTime round-trips to the same instant.
            return value.ToUniversalTime().ToString("ddd MMM dd HH':'mm':'ss '+0000' yyyy",
                   DateTimeFormatInfo.InvariantInfo);
        }
    }

    /// <summary>
    /// Twitterのステータスの定義
    /// </summary>
    [DataContract]
    public class Status : IComparable
    {
        /// <summary>
        /// Normal is an ordinary post; StatusList marks the placeholder rows it inserts with
        /// ReadNext.
        /// </summary>
        [DataMember]
        public StatusType Type = StatusType.Normal;
        [DataMember]
        public NotificationType Notification = NotificationType.None;
        [DataMember]
        public Status NotificationTarget = null;
        [DataMember]
        public bool isDM = false;
        [DataMember]
        public bool Readed = false;
        [DataMember]
        public bool Deleted = false;
        [DataMember]
        public bool Responced = false;
        [DataMember]
        public int Flag = 0;
        /// <summary>
        /// Fields without DataMember, such as Highlight, ShowHeight, CheckWidth and Tag, are never
        /// serialized. A DataContract serializer creates objects without running constructors or
        /// field initializers, so on a deserialized Status these fields hold their type default
        /// (ShowHeight 0, not -1). A data member missing from the JSON is likewise left at its
        /// default.
        /// </summary>
        public bool Highlight = false;
        [DataMember]
        public Dictionary<ulong, Status> RepoistLinks = null;

        public short ShowHeight = -1;
        public int CheckWidth = -1;
        [DataMember]
        public string ReadNextData = "";
        /// <summary>
        /// ステータスType
        /// </summary>
        public enum StatusType
        {
            Normal = 0,
            ReadNext = 1,
            ReadThread = 2,
        }

        public enum NotificationType
        {
            None = 0,
            Follow = 1,
            Favorite = 2,
            Retweet = 3,
            ListAdd = 4,
        }

        /// <summary>
        /// ステータスID
        /// </summary>
        [DataMember(Name = "id")]
        public ulong Id = 0;

        /// <summary>
        /// ポスト日時
        /// </summary>
        [DataMember(Name = "created_at")]
        private string created_at
        {
            // The serializer reads and writes the date through this property. Reading formats
            // Created_at as Twitter text in UTC, and writing parses it with ParseTwitterDateTime,
            // so an unparseable date throws during deserialization.
            get
            {
                return TwitterJsonUtility.DateTimeToTwitterDateTime(_formated_created_at);
            }
            set
            {
                _formated_created_at = TwitterJsonUtility.ParseTwitterDateTime(value);
            }
        }
        private DateTime _formated_created_at;
        /// <summary>
        /// This DateTime view of the same value is not a data member itself, so it reaches JSON
        /// only through created_at.
        /// </summary>
        public DateTime Created_at
        {
            get
            {
                return _formated_created_at;
            }
            set
            {
                _formated_created_at = value;
            }
        }

        /// <summary>
        /// テキスト
        /// </summary>
        [DataMember(Name = "text")]
        public string Text = "";

        /// <summary>
        /// ソース
        /// </summary>
        [DataMember(Name = "source")]
        public string Source = "";

        /// <summary>
        /// Favrited
        /// </summary>
        [DataMember]
        private string favorited = "";
        /// <summary>
        /// The JSON value is kept as text. The getter reads it with BoolParse, and the setter
        /// stores True or False, which BoolParse reads back.
        /// </summary>
        public bool Favorited
        {
            get
            {
                return TwitterJsonUtility.BoolParse(this.favorited);
            }

            set
            {
                this.favorited = value.ToString();
            }
        }

        [DataMember]
        private string truncated = "";
        /// <summary>
        /// Read-only view of truncated; any text other than true or false reads as false.
        /// </summary>
        public bool Truncated
        {
            get
            {
                return TwitterJsonUtility.BoolParse(this.truncated);
            }
        }

        /// <summary>
        /// ユーザ
        /// </summary>
        [DataMember(Name = "user")]
        public User User = null;

        /// <summary>
        /// Maps the sender key onto the same User field as user, so a post carrying either key ends
        /// up with User set, and serializing writes the same user under both keys.
        /// </summary>
        [DataMember]
        private User sender
        {
            get
            {
                return this.User;
            }
            set
            {
                this.User = value;
            }
        }

        /// <summary>
        /// 返信先のステータスID
        /// </summary>
        [DataMember(Name = "in_reply_to_status_id")]
        public string In_reply_to_status_id_string = "";
        public ulong In_reply_to_status_id
        {
            get
            {
                // Null or empty text reads as 0, and other text goes through ulong.Parse, which
                // throws for non-numeric text. The setter writes the decimal form, so assigning 0
                // stores "0", which still reads back as 0.
                if (this.In_reply_to_status_id_string == null || this.In_reply_to_status_id_string == "")
                {
                    return 0;
                }
                return ulong.Parse(this.In_reply_to_status_id_string);
            }
            set
            {
                this.In_reply_to_status_id_string = value.ToString();
            }
        }

        /// <summary>
        /// 返信先のユーザID
        /// </summary>
        [DataMember(Name = "in_reply_to_user_id")]
        public string In_reply_to_user_id_string = "";
        public ulong In_reply_to_user_id
        {
            get
            {
                // Same rules as In_reply_to_status_id: null or empty text gives 0, and other text
                // must be a decimal ulong.
                if (this.In_reply_to_user_id_string == null || this.In_reply_to_user_id_string == "")
                {
                    return 0;
                }
                return ulong.Parse(this.In_reply_to_user_id_string);
            }
            set
            {
                this.In_reply_to_user_id_string = value.ToString();
            }
        }
                
        /// <summary>
        /// 返信先のスクリーン名
        /// </summary>
        [DataMember(Name = "in_reply_to_screen_name")]
        public string In_reply_to_screen_name = "";

        /// <summary>
        /// リツイートステータス
        /// </summary>
        [DataMember(Name = "retweeted_status")]
        public Status Retweeted_status = null;

        /// <summary>
        /// エンティティ
        /// </summary>
        [DataMember(Name = "entities")]
        public Entities Entities = null;

        [DataMember(Name = "coordinates")]
        public PointData Coordinates = null;

        [DataMember(Name = "geo")]
        public PointData Geo = null;

        [DataMember]
        private object contributors;

        [DataMember]
        private object annotations;

        /// <summary>
        /// These three mappings fold the flat from_user_id, from_user and profile_image_url keys
        /// into User, creating it when absent; from_user sets both Name and Screen_name. Their
        /// getters return 0 or empty text, so only incoming values carry data.
        /// </summary>
        [DataMember]
        private ulong from_user_id
        {
            get
            {
                return 0;
            }
            set
            {
                if (User == null)
                {
                    User = new User();
                }
                User.Id = value;
            }
        }
        [DataMember]
        private string from_user
        {
            get
            {
                return "";
            }
            set
            {
                if (User == null)
                {
                    User = new User();
                }
                User.Name = value;
                User.Screen_name = value;
            }
        }
        [DataMember]
        private string profile_image_url
        {
            get
            {
                return "";
            }
            set
            {
                if (User == null)
                {
                    User = new User();
                }
                User.Profile_image_url = value;
            }
        }

        [DataMember]
        private object place;

        public object Tag = null;

        /// <summary>
        /// Sorts newest first by comparing the argument to this, which reverses the usual order. A
        /// post with a later Created_at comes before an earlier one, and on equal times the larger
        /// Id comes first, so Id 10 precedes Id 9. obj must be a non-null Status or the cast or
        /// member access throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (((Status)obj).Created_at != this.Created_at)
            {
                return ((Status)obj).Created_at.CompareTo(this.Created_at);
            }
            return ((Status)obj).Id.CompareTo(this.Id);
        }
    }






    /// <summary>
    /// ユーザデータ
    /// </summary>
    [DataContract]
    public class User : IComparable
    {
        [DataMember]
        public UserType Type = UserType.Normal;

        public enum UserType
        {
            Normal = 0,
            ReadNext = 1,
        }
        /// <summary>
        /// ステータス
        /// </summary>
        [DataMember(Name = "status")]
        public Status Status = null;

        /// <summary>
        /// ユーザID
        /// </summary>
        [DataMember(Name = "id")]
        public ulong Id = 0;

        /// <summary>
        /// ポスト日時
        /// </summary>
        private DateTime created_at
        {
            // Private DateTime view; the serialized member is created_at_original below, which
            // converts through the same helpers as Status.
            get
            {
                return _formated_created_at;
            }
            set
            {
                _formated_created_at = value;
            }
        }
        [DataMember(Name = "created_at")]
        private string created_at_original
        {
            get
            {
                return TwitterJsonUtility.DateTimeToTwitterDateTime(_formated_created_at);
            }
            set
            {
                _formated_created_at = TwitterJsonUtility.ParseTwitterDateTime(value);
            }

        }
        private DateTime _formated_created_at;

        [DataMember(Name = "notifications")]
        public object Notifications;

        [DataMember(Name = "contributors_enabled")]
        public bool Contributors_enabled = false;

        [DataMember(Name = "url")]
        public string Url = "";

        [DataMember(Name = "description")]
        public string Description = "";

        /// <summary>
        /// Counts are held as strings, so callers parse them before any arithmetic.
        /// </summary>
        [DataMember(Name = "followers_count")]
        public string Followers_count = "";

        [DataMember(Name = "time_zone")]
        public string Time_zone = "";

        [DataMember(Name = "location")]
        public string Location = "";

        [DataMember(Name = "friends_count")]
        public string Friends_count = "";

        [DataMember(Name = "geo_enabled")]
        public bool Geo_enabled = false;

        [DataMember(Name = "profile_sidebar_border_color")]
        public string Profile_sidebar_border_color = "";

        [DataMember(Name = "profile_background_tile")]
        public bool Profile_background_tile = false;

        [DataMember(Name = "profile_image_url")]
        public string Profile_image_url = "";

        [DataMember(Name = "statuses_count")]
        public string Statuses_count = "";

        [DataMember(Name = "profile_link_color")]
        public string Profile_link_color = "";

        [DataMember(Name = "profile_background_color")]
        public string Profile_background_color = "";

        [DataMember(Name = "lang")]
        public string Lang = "";

        [DataMember(Name = "profile_background_image_url")]
        public string Profile_background_image_url = "";

        [DataMember(Name = "favourites_count")]
        public string Favourites_count = "";

        [DataMember(Name = "profile_text_color")]
        public string Profile_text_color = "";

        [DataMember(Name = "screen_name")]
        public string Screen_name = "";

        [DataMember(Name = "profile_sidebar_fill_color")]
        public string Profile_sidebar_fill_color = "";

        [DataMember(Name = "name")]
        public string Name = "";

        [DataMember(Name = "utc_offset")]
        public string Utc_offset = "";

        [DataMember(Name = "protected")]
        public bool Protected = false;

        [DataMember(Name = "following")]
        public object Following;

        [DataMember(Name = "verified")]
        public bool Verified = false;

        /// <summary>
        /// Returns Screen_name, so a User shown directly as text displays its screen name.
        /// </summary>
        public override string ToString()
        {
            return Screen_name;
        }
        public int CompareTo(object obj)
        {
            // Orders users by Id, largest first, by comparing the argument to this.
            return ((User)obj).Id.CompareTo(this.Id);
        }
    }

    [DataContract]
    public class PointData
    {
        [DataMember]
        public List<string> coordinates;

        [DataMember]
        public string type = "";
    }

    /// <summary>
    /// エンティティの種類
    /// </summary>
    [DataContract]
    public class EntitieItem
    {
        [DataMember]
        public int[] indices;

        [DataMember]
        public string url;

        [DataMember]
        public string display_url;

        [DataMember]
        public string expanded_url;

        [DataMember]
        public string text;

        [DataMember]
        public string screen_name;

        [DataMember]
        public string name;

        [DataMember]
        public ulong id;
    }

    /// <summary>
    /// メディアエンティティ
    /// </summary>
    [DataContract]
    public class Entities
    {
        [DataMember]
        public List<EntitieItem> urls;

        [DataMember]
        public List<EntitieItem> hashtags;

        [DataMember]
        public List<EntitieItem> user_mentions;

        /// <summary>
        /// media uses MediaEntitiy, which adds type and media_url to the common entity fields.
        /// </summary>
        [DataMember]
        public List<MediaEntitiy> media;
    }

    /// <summary>
    /// 付加情報
    /// </summary>
    [DataContract]
    public class Annotations
    {
        [DataMember]
        public string ConversationRole;
    }

    /// <summary>
    /// メディアエンティティ
    /// </summary>
    [DataContract]
    public class MediaEntitiy : EntitieItem
    {
        [DataMember]
        public string type;

        [DataMember]
        public string media_url;
    }

    /// <summary>
    /// 検索結果
    /// </summary>
    [DataContract]
    public class SearchMetaData
    {
        /// <summary>
        /// The JSON member is this string property. Setting it parses the text into max_id and
        /// stores 0 when the text is not a decimal ulong, and reading it returns max_id as text.
        /// </summary>
        [DataMember]
        public string max_id_string
        {
            get
            {
                return this.max_id.ToString();
            }
            set
            {
                if (!ulong.TryParse(value, out this.max_id))
                {
                    this.max_id = 0;
                }
            }
        }
        /// <summary>
        /// Not a data member; it reaches JSON only through max_id_string.
        /// </summary>
        public ulong max_id = 0;

        /// <summary>
        /// Same conversion as max_id_string, applied to since_id.
        /// </summary>
        [DataMember]
        public string since_id_string
        {
            get
            {
                return this.since_id.ToString();
            }
            set
            {
                if (!ulong.TryParse(value, out this.since_id))
                {
                    this.since_id = 0;
                }
            }
        }
        public ulong since_id = 0;

        [DataMember]
        public string refresh_url;

        [DataMember]
        public string next_results;

        [DataMember]
        public int resut_per_page = 0;

        [DataMember]
        public int page = 0;

        [DataMember]
        public float completed_in = 0;

        [DataMember]
        public string query;
    }
    /// <summary>
    /// 検索結果
    /// </summary>
    [DataContract]
    public class SearchResult
    {
        /// <summary>
        /// ステータス一覧を取得
        /// </summary>
        [DataMember]
        public StatusList statuses = null;

        /// <summary>
        /// メタデータ
        /// </summary>
        [DataMember]
        public SearchMetaData search_metadata = null;

        /// <summary>
        /// テキストからSearchResultを作成
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static SearchResult ParseSearchResultJson(string json)
        {
            // statuses must be present in the JSON, since the loop below dereferences it. A post
            // without a user gets a placeholder User whose Name and Screen_name are the text
            // "null", whereas ParseStatusJson leaves them empty.
            SearchResult ret = Common.JsonUtility.JsonDeserialize<SearchResult>(json);
            foreach (Status item in ret.statuses)
            {
                if (item.User == null)
                {
                    item.User = new User();
                    item.User.Name = "null";
                    item.User.Screen_name = "null";
                }
            }

            return ret;
        }

        /// <summary>
        /// 更新する
        /// 新結果を返す
        /// </summary>
        /// <param name="newItem"></param>
        /// <returns></returns>
        public StatusList RefreshResult(SearchResult newItem)
        {
            // newItem.search_metadata must not be null. Every metadata field is replaced by the
            // newer page's value, including a null next_results.
            if (this.search_metadata == null)
            {
                this.search_metadata = new SearchMetaData();
            }
            this.search_metadata.max_id = newItem.search_metadata.max_id;
            this.search_metadata.since_id = newItem.search_metadata.since_id;
            this.search_metadata.refresh_url = newItem.search_metadata.refresh_url;
            this.search_metadata.next_results = newItem.search_metadata.next_results;
            this.search_metadata.resut_per_page = newItem.search_metadata.resut_per_page;
            this.search_metadata.page = newItem.search_metadata.page;
            this.search_metadata.completed_in = newItem.search_metadata.completed_in;
            this.search_metadata.query = newItem.search_metadata.query;
            if (this.statuses == null)
            {
                this.statuses = new StatusList();
            }
            // This marker template carries the next-page query. AddRange is asked for a marker
            // only when next_results is present, and it may still skip the marker when the page
            // held a duplicate or no gap remains. The return value holds only the newly added
            // posts.
            Status nextRow = new Status();
            nextRow.ReadNextData = newItem.search_metadata.next_results;
            return this.statuses.AddRange(newItem.statuses, (newItem.search_metadata.next_results != null), nextRow);
        }
    }
    [DataContract]
    public class RelatedReslutItem
    {
        [DataMember]
        public Annotations annotations;

        [DataMember]
        public float score;

        [DataMember]
        public string kind;

        [DataMember]
        public Status value;
    }

    [DataContract]
    public class RelatedResultRootItem
    {
        [DataMember]
        public List<RelatedReslutItem> results;
    }

    public class RelatedResult : List<RelatedResultRootItem>
    {
        /// <summary>
        /// Parses a JSON array whose elements each hold a results list, with no conversion of their
        /// contents.
        /// </summary>
        public static RelatedResult ParseRelatedResultJson(string json)
        {
            return Common.JsonUtility.JsonDeserialize<RelatedResult>(json);
        }
    }
}
