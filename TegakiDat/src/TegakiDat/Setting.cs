using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Common;

namespace TegakiDat
{
    /// <summary>
    /// 設定ファイル (ApplicationData/TEGAKIDrawAndTweet/setting.json)
    /// </summary>
    [DataContract]
    public class Setting
    {
        [DataMember]
        public List<UserSetting> Users;
        [DataMember]
        public int SettingVersion = 3;

        //起動時のブラシ色 / 背景色
        [DataMember]
        public string ForeColor;
        [DataMember]
        public string BackColor;

        //ペン設定
        [DataMember]
        public string Pen1Color;
        [DataMember]
        public string Pen2Color;
        [DataMember]
        public int Pen1Size = 2;
        [DataMember]
        public int Pen2Size = 10;
        [DataMember]
        public bool isSavePen;

        //作業状態の保存
        [DataMember]
        public bool isLastSave;
        [DataMember]
        public string Code;

        //ウィンドウ位置・サイズ
        [DataMember]
        public int lastX;
        [DataMember]
        public int lastY;
        [DataMember]
        public int lastWidth;
        [DataMember]
        public int lastHeight;
        [DataMember]
        public bool isPortlate;
        [DataMember]
        public bool isLefty;

        //高DPIモード (倍率0は自動)
        [DataMember]
        public bool UseHighDPIMode;
        [DataMember]
        public float HighDPIX;

        [DataMember]
        public bool isShowExitDialot = true;
        [DataMember]
        public bool isLocalCopy;
        [DataMember]
        public string LocalCopyPath;
        [DataMember]
        public string FooterText = "%date% by %username%";
        [DataMember]
        public int RenderVersion = 2;
        [DataMember]
        public bool UseOldCursor;
        [DataMember]
        public bool CursorHideMode;
        [DataMember]
        public bool disableCanvasMover;
        [DataMember]
        public bool showPostResult = true;

        //旧形式 (バージョン1) の Twitter アカウント
        [DataMember]
        public string AccessToken;
        [DataMember]
        public string AccessTokenSecret;

        private static string GetFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TEGAKIDrawAndTweet", "setting.json");
        }

        /// <summary>
        /// 設定を読み込む。ファイルがなければ初期値の設定を返す（壊れたファイルは例外）
        /// </summary>
        public static Setting ReadSetting()
        {
            string filePath = GetFilePath();
            if (!File.Exists(filePath))
            {
                return new Setting();
            }
            return JsonUtility.JsonFileRead<Setting>(filePath);
        }

        public void SaveSetting()
        {
            JsonUtility.JsonFileWrite<Setting>(this, GetFilePath());
        }

        public static void DeleteSetting()
        {
            File.Delete(GetFilePath());
        }
    }
}
