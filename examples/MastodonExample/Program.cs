/*
 * Runs the whole sign-in once on the console and posts one public status: it registers an app,
 * prints the authorize URL, swaps the pasted code for a token that the later calls use, and
 * uploads the optional image first so its ID can go with the post.
 */
using System;
using System.Collections.Generic;
using MastodonLib;

namespace MastodonExample
{
	/// <summary>
	/// MastodonLib の例：アプリを登録し、認可URLを表示し、標準入力からコードを読んでトークンを取得し、
	/// テキストを（画像があれば画像付きで）トゥートする。
	/// 使い方: mono MastodonExample.exe インスタンス テキスト [画像ファイル]
	/// </summary>
	class Program
	{
		static void Main( string[] args )
		{
			if( args.Length < 2 )
			{
				Console.WriteLine( "使い方: MastodonExample.exe インスタンス テキスト [画像ファイル]" );
				return;
			}

			var client = new MastodonClient( args[0] );

			var app = client.RegisteringClient( "MastodonExample", OAuthScope.read | OAuthScope.write ).Result;
			app.Scope = OAuthScope.read | OAuthScope.write;

			Console.WriteLine( "このURLを開いて認可し、表示されたコードを入力してください:" );
			Console.WriteLine( client.GetAuthURL( app ) );
			var code = Console.ReadLine().Trim();

			client.AccessToken = client.RequestAccessToken( app, code ).Result.AccessToken;

			// Stays null, not empty, when no image is given.
			List<ulong> media = null;
			if( args.Length > 2 )
			{
				media = new List<ulong>();
				media.Add( client.UploadMedia( new List<string> { args[2] } ).Result.Id );
			}

			var status = client.Toot( args[1], Visibility.Public, 0, media ).Result;
			Console.WriteLine( "トゥートしました: " + status.Url );
		}
	}
}
