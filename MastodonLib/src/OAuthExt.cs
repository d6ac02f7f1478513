using System.Collections.Generic;

namespace MastodonLib
{
	public static class OAuthExt
	{
		/// <summary>
		/// スコープをAPIに渡す文字列にする（read write follow の順に空白区切り）
		/// </summary>
		public static string toScopeString( this OAuthScope scope )
		{
			var names = new List<string>();
			foreach( var s in new[] { OAuthScope.read, OAuthScope.write, OAuthScope.follow } )
			{
				if( ( scope & s ) == s )
				{
					names.Add( s.ToString() );
				}
			}
			return string.Join( " ", names );
		}
	}
}
