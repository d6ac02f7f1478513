/*
 * Data contract for one cursored page of user IDs, with next and previous cursors.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ZendeZa
{
	/// <summary>
	/// ユーザーのIDリストを格納するDataContract
	/// </summary>
	[DataContract]
	internal class UserIdsList
	{
		[DataMember]
		public long next_cursor;
		[DataMember]
		public long previous_cursor;
		[DataMember]
		public HashSet<ulong> ids;
	}
}
