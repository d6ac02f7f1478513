/*
 * Tests how settings and color sets are saved and read back, and how the settings, post and main
 * forms use them. The constructor points XDG_CONFIG_HOME and the working directory at a fresh temp
 * folder, so setting.json and relative colorset files are created only there. Dispose puts both
 * back and deletes the folder. Form tests save a Setting first, because the form reads it when it
 * opens or loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TegakiDat;
using Xunit;

// 設定 (setting.json) とカラーセットファイル。ApplicationData (Mono では XDG_CONFIG_HOME) と
// カレントフォルダーをテストごとの一時フォルダーに向けるので、利用者のファイルには触れない
public class SettingTests : IDisposable
{
    readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly string _oldDir = Environment.CurrentDirectory;
    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens. xUnit builds a new instance for each
    /// test, so each test gets its own folder.
    /// </summary>
    readonly string _tmp = Path.Combine(Path.GetTempPath(), "SettingTests" + Guid.NewGuid().ToString("N"));
    readonly string _settingFile;

    public SettingTests()
    {
        // This must be set before any Setting call so that the config path resolves inside the
        // temp folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _tmp);
        _settingFile = Path.Combine(_tmp, "TEGAKIDrawAndTweet", "setting.json");
        Directory.CreateDirectory(Path.GetDirectoryName(_settingFile));
        Environment.CurrentDirectory = _tmp;
    }

    public void Dispose()
    {
        // The working directory is moved out of the temp folder before that folder is deleted
        // recursively.
        Environment.CurrentDirectory = _oldDir;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
        Directory.Delete(_tmp, true);
    }

    [Fact]
    public void ReadSetting_DefaultsWithoutFile_RoundTrip_BrokenFileThrowsAndIsDeleted()
    {
        // With no file, ReadSetting returns defaults and does not create setting.json.
        var s = Setting.ReadSetting();
        Assert.False(File.Exists(_settingFile));
        Assert.Equal(3, s.SettingVersion);
        Assert.True(s.isShowExitDialot);
        Assert.True(s.showPostResult);
        Assert.Equal(2, s.RenderVersion);
        Assert.Equal("%date% by %username%", s.FooterText);
        Assert.Equal(new[] { 2, 10 }, new[] { s.Pen1Size, s.Pen2Size });

        s.ForeColor = "#000080";
        s.HighDPIX = 1.5f;
        s.isPortlate = true;
        s.lastX = 12;
        s.Users = new List<UserSetting> { new UserSetting { UserID = "1", UserName = "user1" } };
        s.SaveSetting();
        var r = Setting.ReadSetting();
        Assert.Equal(new object[] { "#000080", 1.5f, true, 12, "user1", 3 },
            new object[] { r.ForeColor, r.HighDPIX, r.isPortlate, r.lastX, r.Users[0].UserName, r.SettingVersion });

        // This writes truncated JSON, which ReadSetting must reject by throwing.
        File.WriteAllText(_settingFile, "{\"SettingVersion\":");
        Assert.ThrowsAny<Exception>(() => Setting.ReadSetting());
        Setting.DeleteSetting();
        Assert.False(File.Exists(_settingFile));
    }

    [Fact]
    public void ColorFile_ReadsBackWhatWasWritten()
    {
        var list = new List<ColorStyleItem>
        {
            new ColorStyleItem("黒板, 緑 と白", Color.FromArgb(0x10, 0x20, 0x30), Color.White),
            new ColorStyleItem("", Color.Red, Color.FromArgb(0xf0, 0xe0, 0xd6)),
        };
        // The file name is relative, so it lands in the temp working directory.
        ColorStyleFileController.WriteFile("colorset_x.txt", list);
        var read = ColorStyleFileController.ReadFile("colorset_x.txt");
        Assert.Equal(2, read.Count);
        for (int i = 0; i < list.Count; i++)
        {
            Assert.Equal(list[i].Name, read[i].Name);
            // Colors are compared with ToArgb because a Color built by FromArgb and a named Color
            // are not equal even when their values match.
            Assert.Equal(list[i].ForeColor.ToArgb(), read[i].ForeColor.ToArgb());
            Assert.Equal(list[i].BackColor.ToArgb(), read[i].BackColor.ToArgb());
        }
    }

    // 小さい画面では「200%」が消えるが、保存する倍率は選んだ項目のまま
    [Fact]
    public void SettingDialogSavesTheZoomChosen()
    {
        // A HighDPIX of 3 is expected to show as "300%" in the zoom box.
        new Setting { UseHighDPIMode = true, HighDPIX = 3f }.SaveSetting();
        using (var f = new frmSetting())
        {
            f.Show();
            var zoom = (ComboBox)f.Controls.Find("comboBoxZoomSize", true)[0];
            Assert.Equal("300%", zoom.Text);
            zoom.SelectedItem = "400%";
            // WriteSetting is private, so it is called through reflection. Choosing "400%" should
            // save 4.0.
            typeof(frmSetting).GetMethod("WriteSetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
        }
        Assert.Equal(4f, Setting.ReadSetting().HighDPIX);
    }

    // 投稿ダイアログ: 最後に投稿したアカウントを選び、返信の宛先を消した文は返信にしない
    [Theory]
    [InlineData("@alice こんにちは", "123")]
    [InlineData("こんにちは", "")]
    public void PostDialogSelectsLastUserAndRepliesOnlyWithTheMention(string text, string replyId)
    {
        new Setting
        {
            Users = new List<UserSetting>
            {
                new UserSetting { InstanceName = "PPP", UserID = "1", UserName = "user1" },
                new UserSetting { InstanceName = "PPP", UserID = "2", UserName = "user2" },
            }
        }.SaveSetting();
        // "user2" is the last account used. The URL ends in status ID 123, which becomes the reply
        // target only while the text keeps the @alice mention.
        using (var f = new frmPost("user2", "https://twitter.com/alice/status/123"))
        {
            f.Show();
            f.Controls.Find("textBoxTweet", true)[0].Text = text;
            ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal("2", f.ResultUser.UserID);
            Assert.Equal(replyId, f.InReplyToStatusID);
        }
    }

    // frmMain.Form1_Load の移行: バージョン1 の既定以外の色はカラーセットになり、
    // 3 未満は投稿結果の表示をオンにしてバージョン3で保存する
    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void OldSettingMigratesOnLoad(int version, int colorSets)
    {
        // Only the version and the colors are written, so every other setting falls back to its
        // default during migration.
        File.WriteAllText(_settingFile, "{\"SettingVersion\":" + version + ",\"ForeColor\":\"#000080\",\"BackColor\":\"#FFFFFF\"}");
        using (var f = new frmMain())
        {
            typeof(frmMain).GetMethod("Form1_Load", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { f, EventArgs.Empty });
        }

        var sets = ColorStyleFileController.ReadFile("colorset.txt");
        Assert.Equal(colorSets, sets.Count);
        // Masking with 0xffffff drops the alpha byte and compares only RGB. The first set is
        // always the built-in 0x800000 on 0xf0e0d6.
        Assert.Equal(0x800000, sets[0].ForeColor.ToArgb() & 0xffffff);
        Assert.Equal(0xf0e0d6, sets[0].BackColor.ToArgb() & 0xffffff);
        if (colorSets == 2)
        {
            Assert.Equal("カラーセット", sets[1].Name);
            Assert.Equal(0x000080, sets[1].ForeColor.ToArgb() & 0xffffff);
        }
        var s = Setting.ReadSetting();
        Assert.Equal(3, s.SettingVersion);
        Assert.True(s.showPostResult);
    }
}
