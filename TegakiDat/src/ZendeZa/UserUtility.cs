/*
 * Caches one account's followers and friends both as User lists and as ID lists, filling them
 * through TwitterUtility calls. The paged GetFollowers and GetFriends load the full ID list on
 * first use and look up 100 users per call. They append those users and a ReadNext placeholder to
 * the cache. GetAllFollowers and GetAllFriends rebuild a whole list in ID order. The static ID
 * fetchers follow cursors page by page and swallow errors. Clear, the Update, paged and instance
 * ID methods serialize on _lockObject; the property getters and the GetAll user loaders do not.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System;
using System.Windows.Forms;

using Common;

namespace ZendeZa
{
	/// <summary>
	/// ユーザー情報を操作したり取得するクラス
	/// </summary>
	[DataContract]
	internal class UserUtility
	{
		/// <summary>
		/// Only the four DataMember fields are serialized; Twitter and ScreenName must be set again
		/// after loading.
		/// </summary>
		[DataMember]
		private UserList followers;
		[DataMember]
		private UserList friends;
		[DataMember]
		private List<ulong> followersIDS;
		[DataMember]
		private List<ulong> friendsIDS;
		public TwitterUtility Twitter;

		/// <summary>
		/// 対象ユーザーのスクリーンネーム
		/// </summary>
		public string ScreenName;

		/// <summary>
		/// フォロワー
		/// </summary>
		public UserList Followers
		{
			get
			{
				// Created lazily and outside the lock, so callers get a list rather than null.
				if (followers == null)
					followers = new UserList();
				return followers;
			}
		}

		/// <summary>
		/// フレンド
		/// </summary>
		public UserList Friends
		{
			get
			{
				if (friends == null)
					friends = new UserList();

				return friends;
			}
		}

		/// <summary>
		/// フォロワーIDS
		/// </summary>
		public List<ulong> FollowersIDS
		{
			get
			{
				// Null after construction until an ID fetch runs, and again after Clear.
				return followersIDS;
			}
		}

		/// <summary>
		/// フレンドID
		/// </summary>
		public List<ulong> FriendsIDS
		{
			get
			{
				return friendsIDS;
			}
		}

		/// <summary>
		/// ユーザー情報交換オブジェクト
		/// </summary>
		object _lockObject = new object();

		/// <summary>
		/// The data contract serializer runs no field initializers, so the lock is made here.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			_lockObject = new object();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="twitter"></param>
		public UserUtility(TwitterUtility twitter)
		{
			this.Twitter = twitter;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="screenName"></param>
		/// <param name="twitter"></param>
		public UserUtility(string screenName, TwitterUtility twitter)
		{
			this.ScreenName = screenName;
			this.Twitter = twitter;
		}

		/// <summary>
		/// ユーザー情報交換オブジェクトの格納オブジェクトをクリアする
		/// </summary>
		public void Clear()
		{
			lock (_lockObject)
			{
				// After this, the getters recreate empty user lists and the paged methods refetch
				// IDs on their next call.
				followers = null;
				followersIDS = null;
				friends = null;
				friendsIDS = null;
			}
		}

		/// <summary>
		/// フレンドを更新する
		/// </summary>
		/// <param name="uu"></param>
		public void UpdateFriends(UserUtility uu)
		{
			// friendsIDS may still be null when friends was made by the Friends getter; only
			// friends is copied from uu, and the ID list ends up empty or null.
			lock (_lockObject)
			{
				if (friends != null)
				{
					friends.Clear();
					friendsIDS?.Clear();
				}
				else
				{
					friends = new UserList();
					friendsIDS = new List<ulong>();
				}
				// The one-argument List AddRange copies uu's entries as they are, placeholders
				// included, with no duplicate check; reading uu.Friends creates uu's list if it
				// was null.
				friends.AddRange(uu.Friends);
			}
		}

		/// <summary>
		/// フォロワーを更新する
		/// </summary>
		/// <param name="uu"></param>
		public void UpdateFollowers(UserUtility uu)
		{
			// The same holds here for followersIDS.
			lock (_lockObject)
			{
				if (followers != null)
				{
					followers.Clear();
					followersIDS?.Clear();
				}
				else
				{
					followers = new UserList();
					followersIDS = new List<ulong>();
				}
				// Followers from uu are copied the same way, placeholders included.
				followers.AddRange(uu.Followers);
			}
		}

		/// <summary>
		/// 100件単位でフォロワーを取得する
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public UserList GetFollowers(int index)
		{
			var NewFollowers = new UserList();
			lock (_lockObject)
			{
				// An empty ID list also counts as not loaded, so an account with no followers is
				// queried again on every call.
				if (followersIDS == null || followersIDS.Count == 0)
				{
					this.followersIDS = UserUtility.GetAllFollowersIDS(this.ScreenName, this.Twitter);
				}

				if (followers == null)
					followers = new UserList();

				// Pages are 100 IDs wide. With 250 IDs, index 1 starts at 100, takes 100 and sets
				// lastFlag since IDs remain. Index 2 starts at 200, takes the remaining 50 and
				// clears it. Index 3 starts at 300 and returns an empty list.
				int startIndex = index * 100;
				UserList newFollowers = new UserList();

				if (startIndex < followersIDS.Count)
				{
					int count = 100;
					bool lastFlag = true;
					// lastFlag is true when a full page of 100 was fetched and more IDs follow it.
					if (followersIDS.Count <= startIndex + count)
					{
						count = followersIDS.Count - startIndex;
						lastFlag = false;
					}

					ulong[] ids = new ulong[count];
					followersIDS.CopyTo(startIndex, ids, 0, count);
					// One lookup call fetches the whole page of users by ID.
					newFollowers = UserList.ParseUserJson(this.Twitter.PostData(this.Twitter.CreateUsersLookupUrl(ids, true, "json"), 3));
					// The loop runs to the end of the whole ID list, but only users present in
					// this page's lookup result are added, so they go in ID-list order and IDs the
					// lookup did not return are skipped.
					for (; startIndex < followersIDS.Count; startIndex++)
					{
						User userInfo = newFollowers.GetAtID(followersIDS[startIndex]);
						if (userInfo != null)
						{
							followers.Add(userInfo);
							NewFollowers.Add(userInfo);
						}
					}
					if (lastFlag == true)
					{
						// The placeholder's Id is the next page index, to be passed back into
						// GetFollowers; placeholders from earlier pages stay in the cache.
						followers.Add(new User { Id = (ulong)(index + 1), Type = User.UserType.ReadNext });
					}
				}
			}
			// Only this page's users are returned; the placeholder goes to the cached list alone.
			return NewFollowers;
		}

		/// <summary>
		/// 100件単位でフォローを取得する
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public UserList GetFriends(int index)
		{
			var NewFriends = new UserList();
			lock (_lockObject)
			{
				// Same paging scheme as GetFollowers, over the friend ID list.
				if (friendsIDS == null || friendsIDS.Count == 0)
				{
					this.friendsIDS = UserUtility.GetAllFriendsIDS(this.ScreenName, this.Twitter);
				}

				if (friends == null)
					friends = new UserList();

				int startIndex = index * 100;
				UserList newFriends = new UserList();

				if (startIndex < friendsIDS.Count)
				{
					int count = 100;
					bool lastFlag = true;
					if (friendsIDS.Count <= startIndex + count)
					{
						count = friendsIDS.Count - startIndex;
						lastFlag = false;
					}

					ulong[] ids = new ulong[count];
					friendsIDS.CopyTo(startIndex, ids, 0, count);
					newFriends = UserList.ParseUserJson(this.Twitter.PostData(this.Twitter.CreateUsersLookupUrl(ids, true, "json"), 3));
					for (; startIndex < friendsIDS.Count; startIndex++)
					{
						User userInfo = newFriends.GetAtID(friendsIDS[startIndex]);
						if (userInfo != null)
						{
							friends.Add(userInfo);
							NewFriends.Add(userInfo);
						}
					}
					if (lastFlag == true)
					{
						// The placeholder Id again holds the next page index.
						friends.Add(new User { Id = (ulong)(index + 1), Type = User.UserType.ReadNext });
					}
				}
			}
			return NewFriends;
		}

		/// <summary>
		/// 全てのフレンドのIDを取得
		/// </summary>
		public void GetAllFriendsIDS()
		{
			lock (_lockObject)
			{
				// Replaces only the ID list; the cached friend users are left as they are.
				friendsIDS = UserUtility.GetAllFriendsIDS(this.ScreenName, this.Twitter);
			}
		}

		/// <summary>
		/// 全てのフォロワーを取得
		/// </summary>
		public void GetAllFollowersIDS()
		{
			lock (_lockObject)
			{
				// Likewise replaces only the follower ID list.
				followersIDS = UserUtility.GetAllFollowersIDS(this.ScreenName, this.Twitter);
			}
		}

		/// <summary>
		/// 全てのフォロワーのIDを取得する
		/// </summary>
		/// <returns></returns>
		public static List<ulong> GetAllFollowersIDS(string screenName, TwitterUtility Twitter)
		{
			var followers = new List<ulong>();
			try
			{
				// The cursor walk starts at -1 and stops when the server reports next_cursor 0 or
				// a next_cursor equal to previous_cursor.
				var next_cursor = "-1";
				// 全部取得するまでループ
				while (true)
				{
					var result = JsonUtility.JsonDeserialize<UserIdsList>(Twitter.DownloadData(Twitter.CreateFollowersIdsUrl(0, screenName, next_cursor, "json"), 3, true));
					// A page without an ids array makes AddRange throw ArgumentNullException.
					followers.AddRange(result.ids);
					if (result.next_cursor == 0 || result.next_cursor == result.previous_cursor)
					{
						break;
					}
					next_cursor = result.next_cursor.ToString();
				}
			}
			catch { }
			// Any exception ends the walk quietly, so the list holds the IDs gathered so far,
			// possibly none, and callers cannot tell a failure from a short list.
			return followers;
		}

		/// <summary>
		/// 全てのフレンドのIDを取得する
		/// </summary>
		/// <returns></returns>
		public static List<ulong> GetAllFriendsIDS(string screenName, TwitterUtility Twitter)
		{
			var friends = new List<ulong>();
			try
			{
				// Same cursor walk as the follower version, over friend IDs.
				var next_cursor = "-1";
				// 全部取得するまでループ
				while (true)
				{
					var result = JsonUtility.JsonDeserialize<UserIdsList>(Twitter.DownloadData(Twitter.CreateFriendsIdsUrl(0, screenName, next_cursor, "json"), 3, true));
					friends.AddRange(result.ids);
					if (result.next_cursor == 0 || result.next_cursor == result.previous_cursor)
					{
						break;
					}
					next_cursor = result.next_cursor.ToString();
				}
			}
			catch { }
			return friends;
		}

		/// <summary>
		/// 全てのフォロワーを取得する
		/// </summary>
		/// <param name="screenName">取得したいユーザーのスクリーンネーム（空文字はログインユーザー）</param>
		/// <returns></returns>
		public void GetAllFollowers(string screenName = "")
		{
			// Uses the screenName argument rather than the ScreenName field, and runs without
			// taking _lockObject.
			try
			{
				if (followers == null)
				{
					followers = new UserList();
				}
				// The cache is emptied before any network call, so a failure below leaves it empty
				// or partly filled.
				this.Followers.Clear();

				//フォロワーのIDリストを取得
				List<ulong> followersIDs = UserUtility.GetAllFollowersIDS(screenName, this.Twitter);
				//取得済みの件数
				int gotCount = 0;
				//取得したユーザー情報の一時格納先
				UserList glanceUserInfo = new UserList();
				//100件毎にユーザーを取得
				while (gotCount < followersIDs.Count)
				{
					// Batches of at most 100 IDs: 250 IDs are looked up as 100, 100 and 50.
					int count = 100;
					if (followersIDs.Count - gotCount < 100)
					{
						count = followersIDs.Count - gotCount;
					}
					ulong[] getIDs = new ulong[count];
					followersIDs.CopyTo(gotCount, getIDs, 0, count);
					var json = this.Twitter.PostData(this.Twitter.CreateUsersLookupUrl(getIDs, true, "json"), 3);
					glanceUserInfo.AddRange(UserList.ParseUserJson(json));
					gotCount += count;
				}
				//IDリストの順番でユーザー情報を格納
				foreach (var id in followersIDs)
				{
					// Users are placed in ID-list order; IDs the lookups did not return are
					// dropped.
					var userInfo = glanceUserInfo.GetAtID(id);
					if (userInfo != null)
					{
						this.Followers.Add(userInfo);
					}
				}
				// The ID list is stored only after every batch succeeded; an exception skips this,
				// is swallowed, and leaves the previous ID list in place.
				this.followersIDS = followersIDs;
			}
			catch
			{
			}
		}

		/// <summary>
		/// 全てのフレンドを取得する
		/// </summary>
		/// <param name="screenName">取得したいユーザーのスクリーンネーム（空文字はログインユーザー）</param>
		/// <returns></returns>
		public void GetAllFriends(string screenName = "")
		{
			// Same steps as GetAllFollowers for friends: cache cleared first, batches of 100, ID
			// order, ID list stored last.
			try
			{
				if (friends == null)
				{
					friends = new UserList();
				}
				this.Friends.Clear();

				//フレンドのIDリストを取得
				List<ulong> friendsIDs = UserUtility.GetAllFriendsIDS(screenName, this.Twitter);
				//取得済みの件数
				int gotCount = 0;
				//取得したユーザー情報の一時格納先
				UserList glanceUserInfo = new UserList();
				//100件毎にユーザーを取得
				while (gotCount < friendsIDs.Count)
				{
					int count = 100;
					if (friendsIDs.Count - gotCount < 100)
					{
						count = friendsIDs.Count - gotCount;
					}
					ulong[] getIDs = new ulong[count];
					friendsIDs.CopyTo(gotCount, getIDs, 0, count);
					var json = this.Twitter.PostData(this.Twitter.CreateUsersLookupUrl(getIDs, true, "json"), 3);
					glanceUserInfo.AddRange(UserList.ParseUserJson(json));
					gotCount += count;
				}
				//IDリストの順番でユーザー情報を格納
				foreach (var id in friendsIDs)
				{
					var userInfo = glanceUserInfo.GetAtID(id);
					if (userInfo != null)
					{
						this.Friends.Add(userInfo);
					}
				}
				this.friendsIDS = friendsIDs;
			}
			catch
			{
			}
		}
	}
}
