using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Adds text entries and separators to a form's system menu and raises OnMenuClick when one is
    /// chosen. The form must pass its messages to WndProc.
    /// </summary>
    class SystemMenuExtra
    {
        #region const定義
        /// <summary>
        /// Command ids are MENU_VIEW_MIN plus the entry's index, and only ids from MIN to MAX are
        /// reported, so at most 0x51 = 81 entries are recognized.
        /// </summary>
        private const uint MENU_VIEW_MIN = 0x9000;
        private const uint MENU_VIEW_MAX = 0x9050;
        private const uint MFT_SEPARATOR = 0x800;
        private const uint WM_SYSCOMMAND = 0x112;
        private const uint MIIM_FTYPE = 0x100;
        private const uint MIIM_STRING = 0x40;
        private const uint MIIM_ID = 0x2;
        #endregion

        #region 構造体定義
        /// <summary>
        /// CharSet.Auto matches the InsertMenuItem import, so dwTypeData is marshalled at the same
        /// character width as the function chosen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct MENUITEMINFO
        {
            public uint cbSize; //Specifies the size, in bytes, of this structure.
            public uint fMask; //Flags indicating which other structure members contain valid data
            public uint fType; //Menu item type (MFT_BITMAP, MFT_MENUBARBREAK, MFT_MENUBREAK, MFT_OWNERDRAW, MFT_RADIOCHECK, MFT_RIGHTJUSTIFY, MFT_RIGHTORDER, MFT_SEPARATOR, MFT_STRING)
            public uint fState; //Menu item state (MFS_CHECKED, MFS_DEFAULT, MFS_DISABLED, MFS_ENABLED, MFS_GRAYED, MFS_HILITE, MFS_UNCHECKED, MFS_UNHILITE)
            public uint wID; //Application-defined value that identifies the menu item
            public IntPtr hSubMenu; //Handle to the drop-down menu or submenu associated with the menu item
            public IntPtr hbmpChecked; //Handle to the bitmap to display next to the item if it is checked
            public IntPtr hbmpUnchecked; //Handle to the bitmap to display next to the item if it is not checked
            public IntPtr dwItemData; //Application-defined value to associate with the menu item
            public string dwTypeData; //Contents of the menu item
            public uint cch; //Length of the menu item text when information is received about a menu item of the MFT_STRING type
            public IntPtr hbmpItem; //Handle to the bitmap associated with the menu item
        }
        #endregion

        #region ネイティブ関数 宣言
        [DllImport("user32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern bool InsertMenuItem(IntPtr hMenu, uint uItem, bool fByPosition, ref MENUITEMINFO lpmii);
        #endregion

        #region イベンント
        public event MenuClick OnMenuClick;

        private void RiseMenuClick(int menuID)
        {
            MenuClickEventArgs e = new MenuClickEventArgs();
            e.MenuID = menuID;
            e.MenuText = _menus[menuID];
            if (this.OnMenuClick != null)
            {
                this.OnMenuClick(this, e);
            }
        }
        #endregion

        #region  メニュー登録
        private string[] _menus;
        public void AddSystemMenu(Form target, string[] menus)
        {
            IntPtr menu;
            this._menus = new String[menus.Length];

            // With bRevert false, the call returns a copy of the window menu that may be modified.
            menu = GetSystemMenu(target.Handle, false);

            uint index = 0;
            // Entries are walked in reverse while being inserted at fixed positions. The index
            // follows that reversed order. For example, with {"A","B"}, "B" gets id 0x9000 and "A"
            // gets 0x9001, and _menus becomes {"B","A"}. Separators use up an index too.
            foreach (string s in menus.Reverse())
            {
                _menus[index] = s;
                // '-' を指定されたらセパレータを登録する
                if (s == "-")
                {
                    MENUITEMINFO mi = new MENUITEMINFO(); //Instance mi of MENUITEMINFO type is fill with data and then sending to InsertMenuItem
                    // cbSize must equal the marshalled struct size or the call is rejected.
                    mi.cbSize = (uint)Marshal.SizeOf(mi);
                    // fMask limits which fields are read: only fType for a separator, and only
                    // text and id for an entry.
                    mi.fMask = MIIM_FTYPE;
                    mi.fType = MFT_SEPARATOR;

                    // fByPosition is true, so 5 and 6 are zero-based positions in the existing
                    // system menu, not command ids.
                    InsertMenuItem(menu, 5, true, ref mi); //Set to insert after close menu
                }
                else
                {
                    MENUITEMINFO mi = new MENUITEMINFO(); //Instance mi of MENUITEMINFO type is fill with data and then sending to InsertMenuItem
                    mi.cbSize = (uint)Marshal.SizeOf(mi);
                    mi.fMask = MIIM_STRING | MIIM_ID;
                    mi.wID = MENU_VIEW_MIN + index;
                    mi.dwTypeData = s;

                    InsertMenuItem(menu, 6, true, ref mi); //Set to insert after close menu
                }
                index++;
            }
        }
        #endregion

        #region wndProc
        /// <summary>
        /// This only reads the message. It sets no Result and does not stop the form's own
        /// handling.
        /// </summary>
        public void WndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND)
            {
                // The command id is the low word of WParam. Subtracting MENU_VIEW_MIN maps it back
                // to its _menus index.
                if ((m.WParam.ToInt32() & 0xffff) >= MENU_VIEW_MIN && (m.WParam.ToInt32() & 0xffff) <= MENU_VIEW_MAX)
                {
                    RiseMenuClick((m.WParam.ToInt32() & 0xffff) - (int)MENU_VIEW_MIN);
                }
            }
        }
        #endregion

        public class MenuClickEventArgs : System.EventArgs
        {
            public string MenuText;
            public int MenuID;
        }
        public delegate void MenuClick(object sender, MenuClickEventArgs e);
    }
}
