/*
 * Keeps an ordered list of User entries that can also hold ReadNext placeholder rows, which mark
 * where another page can be loaded. The three-argument AddRange merges a page and skips users
 * whose Id is already present; it is the only member that takes the lock. Lookups, removals and
 * loads run without it. Lists are read from and written to JSON through JsonUtility.
 */
using System;
using System.Collections.Generic;
using Common;

namespace ZendeZa
{
	/// <summary>
	/// ユーザーリストを格納するクラス
	/// </summary>
	public class UserList : List<User>
	{
		/// <summary>
		/// Used only by the merging AddRange.
		/// </summary>
		object blockingObject = new object();

		/// <summary>
		/// ブロック対象の追加
		/// </summary>
		/// <param name="newList"></param>
		/// <param name="AddNextRow"></param>
		/// <param name="next100sIndex"></param>
		/// <returns></returns>
		public UserList AddRange(UserList newList, bool AddNextRow, int next100sIndex)
		{
			lock (blockingObject)
			{
				// Each incoming user is compared by Id against the current items only, so two
				// equal Ids inside newList both get through. Any match also turns off AddNextRow.
				// Example: current Ids {1,2} and new {2,3} give list {3} and no placeholder row.
				var list = new UserList();
				foreach (var item in newList)
				{
					bool ExistsFlag = false;
					for (int i = 0; i < this.Count; i++)
					{
						if (item.Id == this[i].Id)
						{
							ExistsFlag = true;
							AddNextRow = false;
							break;
						}
					}
					if (ExistsFlag == false)
					{
						list.Add(item);
					}
				}
				// With one argument this resolves to List<User>.AddRange, not to this method.
				this.AddRange(list);
				if (AddNextRow && list.Count > 0)
				{
					// Re-entering the lock already held on this thread succeeds because Monitor
					// locks are reentrant.
					lock (blockingObject)
					{
						User userInfo = new User();
						// The placeholder's Id holds next100sIndex, not a user id, so Id-based
						// lookups and GetMaxID treat it like any user.
						userInfo.Id = (ulong)next100sIndex;
						userInfo.Type = User.UserType.ReadNext;
						this.Add(userInfo);
					}
				}
				// Only the users actually added are returned, without the placeholder.
				return list;
			}
		}

		/// <summary>
		/// Private and assigned only here, so GetID always takes the Desc branch.
		/// </summary>
		UserListSort SortOrder = UserListSort.Desc;

		/// <summary>
		/// 次のカーソル
		/// </summary>
		public int nextCursor = 1;

		/// <summary>
		/// IDで並び替えた時に一番大きいIDを取得
		/// </summary>
		/// <returns></returns>
		public ulong GetMaxID()
		{
			// Only the first and last entries are compared, which gives the largest Id when the
			// list is sorted by Id in either direction: [9,5,2] and [2,5,9] both give 9. An empty
			// list gives 0.
			ulong maxValue = 0;
			if (this.Count > 0)
			{
				maxValue = this[this.Count - 1].Id;
				if (maxValue < this[0].Id)
				{
					maxValue = this[0].Id;
				}
			}
			return maxValue;
		}

		/// <summary>
		/// Index順のIDを取得
		/// </summary>
		/// <param name="orderIndex"></param>
		/// <returns></returns>
		public ulong GetID(int orderIndex)
		{
			if (this.Count == 0)
			{
				return 0;
			}

			// An index past the end is clamped to the last entry, so with 3 items orderIndex 7
			// reads index 2.
			int index = orderIndex;
			if (index > this.Count - 1)
			{
				index = this.Count - 1;
			}
			if (SortOrder == UserListSort.Desc)
			{
				return this[index].Id;
			}
			else
			{
				return this[this.Count - index].Id;
			}
		}

		/// <summary>
		/// リストの並び順
		/// </summary>
		public enum UserListSort
		{
			/// <summary>
			/// 昇順
			/// </summary>
			Asc = 0,
			/// <summary>
			/// 降順
			/// </summary>
			Desc = 1,
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public UserList() { }

		/// <summary>
		/// JSON文字列からユーザー情報を取得するコンストラクタ
		/// </summary>
		/// <param name="json"></param>
		public UserList(string json)
		{
			// Passing false and 0 adds no placeholder row, and since the list is still empty no
			// parsed user is skipped as a duplicate.
			AddRange(ParseUserJson(json), false, 0);
		}

		/// <summary>
		/// JSON文字列からUserListクラスを取得
		/// </summary>
		/// <param name="json"></param>
		/// <returns></returns>
		public static UserList ParseUserJson(string json)
		{
			// Every carriage return and line feed is removed before deserializing, including any
			// inside string values.
			json = json.Replace("\r", "");
			json = json.Replace("\n", "");

			return JsonUtility.JsonDeserialize<UserList>(json);
		}

		/// <summary>
		/// UserListクラスをJSON文字列にして現在のフォルダに保存
		/// </summary>
		/// <param name="fileName"></param>
		public void WriteUserJson(string fileName)
		{
			JsonUtility.JsonFileWrite(this, fileName);
		}

		/// <summary>
		/// 保存されたJSON文字列からUserListクラスをロード
		/// </summary>
		/// <param name="fileName"></param>
		public void ReadUserJson(string fileName)
		{
			UserList userList = JsonUtility.JsonFileRead<UserList>(fileName);
			// Contents are replaced, and the one-argument AddRange keeps duplicates and
			// placeholder rows from the file as they are.
			this.Clear();
			this.AddRange(userList);
		}

		/// <summary>
		/// IDでShowUserInfoを取得
		/// </summary>
		/// <param name="id"></param>
		public User GetAtID(ulong id)
		{
			// Returns the first entry with that Id, placeholders included, or null.
			foreach (User userInfo in this)
			{
				if (userInfo.Id == id)
				{
					return userInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// IDで指定したユーザー情報を削除
		/// </summary>
		/// <param name="id"></param>
		public void RemoveAtID(ulong id)
		{
			// Matches are collected first because removing from a List<T> during foreach throws
			// InvalidOperationException; every entry with the Id is removed.
			List<User> removeList = new List<User>();
			foreach (User userInfo in this)
			{
				if (userInfo.Id == id)
				{
					removeList.Add(userInfo);
				}
			}
			foreach (User removeUserInfo in removeList)
			{
				this.Remove(removeUserInfo);
			}
			removeList.Clear();
		}

		/// <summary>
		/// ユーザーリストを存在するか調べる
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool Exists(ulong id)
		{
			foreach (User userInfo in this)
			{
				if (userInfo.Id == id)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ユーザーリストを存在するか調べる
		/// </summary>
		/// <param name="screen_name"></param>
		/// <returns></returns>
		public bool Exists(string screen_name)
		{
			foreach (User userInfo in this)
			{
				// Plain == comparison, so the match is case-sensitive.
				if (userInfo.Screen_name == screen_name)
				{
					return true;
				}
			}
			return false;
		}
	}
}
