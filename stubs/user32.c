/* Windows の user32.dll の代わり (Mono が読む libuser32.so)。
   Common.SystemMenuExtra が呼ぶ GetSystemMenu と InsertMenuItem を、何もしない関数として出す。
   X11 にはウィンドウのシステムメニューがないので、項目は足さない。 */

void *GetSystemMenu(void *hWnd, int bRevert)
{
    return 0;
}

int InsertMenuItem(void *hMenu, unsigned int uItem, int fByPosition, void *lpmii)
{
    return 0;
}
