/*
 * Checks the shared helpers without any server: Common.Json parsing and serializing, Twitter date
 * parsing, StatusList cloning, UserUtility both empty and after a data-contract round trip, and
 * Utility.OpenUrlOnBrowser launching a given executable with a URL.
 */
using System;
using System.IO;
using System.Threading;
using Common;
using Xunit;
using ZendeZa;

// 公開のヘルパー: Common.Json の読み書き、ZendeZa の日付・リスト・ユーザー、ブラウザで開く URL
public class HelperTests
{
    [Fact]
    public void Json_ParsesEscapesNestedAndEmptyContainers()
    {
        var list = Json.ParseTwitterJson("{\"a\":\"x\\ny\\t\\u00e9\",\"b\":[ [1] , [] ],\"c\":{ }}");
        // カンマが続く文字列もエスケープを戻す
        Assert.Equal("x\ny\té", list["a"].Value);
        var b = (JsonList)list["b"].Value;
        Assert.Equal(2, b.Count);
        Assert.Single((JsonList)b[0].Value);
        Assert.Empty((JsonList)b[1].Value);
        Assert.Empty((JsonList)list["c"].Value);
    }

    [Fact]
    public void Json_SerializesArraysAndEscapesAsValidJson()
    {
        var top = new JsonList();
        top.Add(new JsonItem { Value = "a\\b\n\"c\"", Type = JsonItemType.String });
        top.Add(new JsonItem { Value = "1", Type = JsonItemType.Numeric });
        // Backslash, newline and quotes are escaped and the numeric item is unquoted. Unnamed
        // items give an array, while the named item below gives an object.
        Assert.Equal("[\"a\\\\b\\n\\\"c\\\"\",1]", Json.Serialize(top));

        var tags = new JsonList();
        tags.Add(new JsonItem { Value = "x", Type = JsonItemType.String });
        var obj = new JsonList();
        obj.Add(new JsonItem { Name = "tags", Value = tags, Type = JsonItemType.Array });
        Assert.Equal("{\"tags\":[\"x\"]}", Json.Serialize(obj));
    }

    [Fact]
    public void TwitterDate_UtcIsConvertedToLocalLikeAnOffset()
    {
        // The word UTC must give the same local-kind value as the +0000 offset.
        var utc = TwitterJsonUtility.ParseTwitterDateTime("Mon Jan 01 12:00:00 UTC 2024");
        Assert.Equal(DateTimeKind.Local, utc.Kind);
        Assert.Equal(TwitterJsonUtility.ParseTwitterDateTime("Mon Jan 01 12:00:00 +0000 2024"), utc);
    }

    [Fact]
    public void StatusListClone_IsSeparateList()
    {
        var list = new StatusList();
        var first = new Status();
        list.Add(first);
        // The clone is a separate list holding the same Status object, so clearing the original
        // leaves it intact.
        var clone = (StatusList)list.Clone();
        list.Clear();
        Assert.Same(first, Assert.Single(clone));
    }

    [Fact]
    public void UserUtility_UpdateBeforeIdsAndAfterDeserializing()
    {
        // Built with null, the lists start empty, and updating from other empty instances must not
        // throw.
        var uu = new UserUtility(null);
        Assert.Empty(uu.Friends);
        Assert.Empty(uu.Followers);
        uu.UpdateFriends(new UserUtility(null));
        uu.UpdateFollowers(new UserUtility(null));

        // データコントラクトで戻したものもロックできる
        JsonUtility.JsonDeserialize<UserUtility>(JsonUtility.JsonSerialize(uu)).Clear();
    }

    [Fact]
    public void OpenUrl_AddsHttpUnlessTheUrlStartsWithIt()
    {
        string dir = Path.Combine(Path.GetTempPath(), "OpenUrl" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string browser = Path.Combine(dir, "browser");
        string opened = Path.Combine(dir, "opened");
        // The browser is a shell script that writes its first argument to the opened file; chmod
        // makes it executable, so this test needs a Unix shell.
        File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
        try
        {
            Utility.OpenUrlOnBrowser(null, "ftp://example.com/?next=http://example.com/", false, browser);
            // The browser runs in its own process, so the test polls for its output for up to 100
            // x 50 ms, or 5 seconds.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Equal("http://ftp://example.com/?next=http://example.com/", File.ReadAllText(opened).Trim());
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
