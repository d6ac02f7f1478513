using System;

namespace ZendeZa
{
	// requestの完了通知時のイベントAper
	public class CompleateEventArgs : EventArgs
	{
		// 成功したか否か
		public Boolean Success;

		// Tiget
		public RequestType Type;

		// Mastodonの時だけ
		public Status RequestStatus;

		// 返したデータ（中身はTigetごとで違います
		public String ResultBody = "";
	}
}
