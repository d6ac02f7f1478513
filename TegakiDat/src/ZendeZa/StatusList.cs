/*
 * Keeps a timeline of Status objects that each merge sorts newest first through Status.CompareTo,
 * so index 0 holds the newest post and the last index the oldest. New batches enter through the
 * AddRange overloads. These drop posts already present (same Id or same retweeted original), may
 * add a ReadNext placeholder row below the oldest new post when a gap remains, and resort the
 * list. Members that change the list take the shared blockingObject lock, while GetAtID, GetMaxID
 * and GetID read without it. ParseStatusJson, WriteStatusJson and the file constructor move the
 * list to and from JSON, and LogCutout trims the oldest entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using Common;

namespace ZendeZa
{
    /// <summary>
    /// ステータス一覧
    /// </summary>
    public class StatusList : List<Status>, ICloneable
    {
        /// <summary>
        /// ロックオブジェクト
        /// </summary>
        public Object blockingObject = new Object();

        /// <summary>
        /// GetID reads this to choose which end its index counts from; it starts as Desc, matching
        /// the newest-first order that Sort produces.
        /// </summary>
        private StatusListSort SortOrder = StatusListSort.Desc;

        public enum StatusListSort
        {
            Asc,
            Desc,
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public StatusList()
        {
            
        }

        /// <summary>
        /// ファイル名から見つからなかったら、新しく作る
        /// </summary>
        /// <param name="fileName"></param>
        public StatusList(string fileName)
        {
            // Loading goes through the merging AddRange with no marker row, so the loaded entries
            // are deduplicated and sorted newest first rather than copied as stored.
            this.AddRange(JsonUtility.JsonFileRead<StatusList>(fileName), false, null);
        }

        #region Single value

        /// <summary>
        /// 最大のIDを取得する
        /// </summary>
        public ulong GetMaxID()
        {
            // Only the two ends are checked, so the result holds for either sort direction: Ids
            // 30,20,10 or 10,20,30 both give 30. An empty list gives 0.
            ulong max = 0;
            if (this.Count > 0)
            {
                max = (this[this.Count - 1]).Id;
                if (max < this[0].Id)
                {
                    max = this[0].Id;
                }
            }
            return max;
        }

        /// <summary>
        /// Returns the Id at a position counted from the newest entry and clamps an index past the
        /// end to the last entry: with 5 entries, orderIndex 9 reads index 4. An empty list gives
        /// 0.
        /// </summary>
        public ulong GetID(int orderIndex)
        {
            if (this.Count == 0)
            {
                return 0;
            }
            int use = orderIndex;
            if (use > this.Count - 1)
            {
                use = this.Count - 1;
            }
            if (this.SortOrder == StatusListSort.Desc)
            {
                return this[use].Id;
            }
            else
            {
                return this[this.Count - use].Id;
            }
        }
        #endregion

        #region Sync Method

        /// <summary>
        /// 削除
        /// </summary>
        public new void Clear()
        {
            // These members hide the List methods rather than override them, so the lock applies
            // only when the call is made through a StatusList-typed reference.
            lock (this.blockingObject)
            {
                base.Clear();
            }
        }

        public new void Add(Status status)
        {
            lock (this.blockingObject)
            {
                base.Add(status);
            }
        }
        public new void AddRange(StatusList status)
        {
            lock (this.blockingObject)
            {
                base.AddRange(status);
            }
        }
        #endregion
        
        /// <summary>
        /// AddRange
        /// </summary>
        /// <param name="newList"></param>
        public StatusList AddRange(StatusList newList, bool AddNextRow, Status nextRow = null)
        {
            // CutOutOlder is passed as false, so every incoming post is checked for duplicates
            // whatever its age.
            return AddRange(newList, AddNextRow, false, nextRow);
        }
        
        /// <summary>
        /// AddRange
        /// </summary>
        /// <param name="newList"></param>
        public StatusList AddRange(StatusList newList, bool AddNextRow, bool CutOutOlder, Status nextRow, bool isRetweetCheck = false)
        {
            // Collects only the posts that are actually added; this list, not the marker row, is
            // the return value.
            StatusList insertList = new StatusList();
            lock (this.blockingObject)
            {
                ulong since_id = 0;

                //先にソートを行う
                this.Sort();
                // Both lists are sorted newest first, so the last index of this list is the oldest
                // kept post and insertList is also built newest first.
                newList.Sort();
                if (CutOutOlder && this.Count > 0)
                {
                    //retweetは古いデータを仲間はずれにする。
                    //普通のステータスはskipする
                    since_id = this[this.Count - 1].Id;
                }

                foreach (Status newStatus in newList)
                {
                    bool check = false;
                    // With CutOutOlder, a post with an Id below the oldest entry's Id is skipped
                    // outright; otherwise since_id is 0 and every post goes on to the duplicate
                    // check.
                    if (newStatus.Id >= since_id)
                    {
                        for (int i = 0; i < this.Count; i++)
                        {
                            // A match is the same Id, a retweet whose original is already listed,
                            // or two retweets of the same original; with isRetweetCheck a match
                            // counts only when both posts have the same User.Id.
                            if (newStatus.Id == this[i].Id
                                || (newStatus.Retweeted_status != null && newStatus.Retweeted_status.Id == this[i].Id)
                                || (this[i].Retweeted_status != null && newStatus.Retweeted_status != null
                                && newStatus.Retweeted_status.Id == this[i].Retweeted_status.Id)
                                )
                            {
                                if (!isRetweetCheck || newStatus.User.Id == this[i].User.Id)
                                {
                                    check = true;
                                    // A single duplicate turns off the marker for the rest of the
                                    // call, because the batch then overlaps what is already
                                    // listed.
                                    AddNextRow = false;
                                    break;
                                }
                            }
                        }
                        if (!check)
                        {
                            insertList.Add(newStatus);
                        }
                    }
                }
                // Resolves to the locking AddRange(StatusList) overload, which appends insertList
                // at the end; the later Sort puts each post in place.
                this.AddRange(insertList);
                
                if (AddNextRow && insertList.Count > 0)
                {
                    // This thread already holds blockingObject, and C# locks are re-entrant, so
                    // this lock passes straight through.
                    lock (this.blockingObject)
                    {
                        // The marker sits just below the oldest inserted post: if that post has Id
                        // 100, the marker gets Id 99 and a time one millisecond earlier, so
                        // sorting places it directly after that post.
                        ulong markerId = insertList[insertList.Count - 1].Id - 1;
                        DateTime nextDataTime = insertList[insertList.Count - 1].Created_at.AddMilliseconds(-1);
                        // Sorted first, so the index finds the post among the older entries.
                        this.Sort();
                        int inTimelineIndex = this.IndexOf(insertList[insertList.Count - 1]);

                        if (inTimelineIndex < this.Count)
                        {
                            // A marker is added only when a gap remains, meaning the oldest
                            // inserted post is last or the next older entry has a smaller Id than
                            // the marker. With marker 99, a next entry with Id 50 adds a marker,
                            // but one with Id 99 does not.
                            if (inTimelineIndex + 1 == this.Count || this[inTimelineIndex+1].Id < markerId)
                            {
                                // A supplied nextRow is itself changed and inserted, so it keeps
                                // any fields the caller set, such as ReadNextData.
                                Status item = nextRow ?? new Status();
                                item.Id = markerId;
                                item.Created_at = nextDataTime;
                                item.Type = Status.StatusType.ReadNext;
                                base.Add(item);
                            }
                        }
                    }
                }
                //最後に並び替える
                this.Sort();
                
            }
            return insertList;
        }
        /// <summary>
        /// Appends a ReadNext row below the last entry unless that entry already is one. The row
        /// gets the last Id minus 1 and a time one millisecond earlier, so it stays last after a
        /// later Sort. The count check runs before the lock is taken.
        /// </summary>
        public void AddLastReadNext()
        {
            if (this.Count > 0 && this[this.Count - 1].Type != Status.StatusType.ReadNext)
            {
                lock (this.blockingObject)
                {
                    ulong markerId = this[this.Count - 1].Id - 1;
                    DateTime nextDataTime = this[this.Count - 1].Created_at.AddMilliseconds(-1);

                    Status item = new Status();
                    item.Id = markerId;
                    item.Created_at = nextDataTime;
                    item.Type = Status.StatusType.ReadNext;
                    base.Add(item);
                }
            }
        }
        public void RemoveAtID(ulong id)
        {
            lock (this.blockingObject)
            {
                // Only the first entry with the Id is removed. Matches are gathered before removal
                // because changing a List inside its own foreach throws.
                List<Status> item = new List<Status>();
                foreach(Status state in this)
                {
                    if (state.Id == id)
                    {
                        item.Add(state);
                        break;
                    }
                }
                foreach (Status state in item)
                {
                    this.Remove(state);
                }
                item.Clear();
            }
        }

        #region static Utility logic

        /// <summary>
        /// テキスト(json)からStatusオブジェクトを復元する
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static StatusList ParseStatusJson(string json)
        {
            // Line breaks are stripped from the whole text before parsing, including any inside
            // string values.
            json = json.Replace("\r", "");
            json = json.Replace("\n", "");
            StatusList statusFile = JsonUtility.JsonDeserialize<StatusList>(json);
            foreach (Status item in statusFile)
            {
                // A post without a user gets an empty User so that code reading User fields, such
                // as the isRetweetCheck comparison in AddRange, does not meet null.
                if (item.User == null)
                {
                    item.User = new User();
                }
            }

            return statusFile;
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        /// <param name="fileName"></param>
        public void WriteStatusJson(string fileName)
        {
            JsonUtility.JsonFileWrite(this, fileName);
        }
        #endregion

        /// <summary>
        /// 切りだす
        /// </summary>
        /// <param name="maxCount"></param>
        public void LogCutout(int maxCount)
        {
            lock (this.blockingObject)
            {
                // Keeps the newest maxCount entries: with 120 entries and maxCount 100,
                // removeCount is 20 and indices 100 to 119, the oldest after sorting, are removed.
                // A list already at or below maxCount keeps all its entries.
                int removeCount = this.Count - maxCount;
                if (removeCount < 0)
                {
                    return;
                }
                int makerIndex = this.Count - removeCount;
                this.Sort();
                base.RemoveRange(makerIndex, removeCount);
            }
        }
        #region ICloneable メンバ

        public object Clone()
        {
            // This is a shallow copy: a new list with its own lock, holding the same items.
            var clone = new StatusList();
            // Resolves to the locking AddRange(StatusList), which takes the clone's lock, not this
            // list's.
            clone.AddRange(this);
            return clone;
        }

        #endregion

        /// <summary>
        /// Linear search without the lock; returns the first entry with the Id, or null when none
        /// matches.
        /// </summary>
        public Status GetAtID(ulong id)
        {
            foreach (Status state in this)
            {
                if (state.Id == id)
                {
                    return state;
                }
            }
            return null;
        }
    }


}
