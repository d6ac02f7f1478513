/*
 * Sub-tool modes PenRender reports: Alt, Ctrl and Space, numbered 0 to 2.
 */
namespace TegakiDat
{
    #region enum
    public enum SubEventType
    {
        Alt = 0,
        Ctrl = 1,
        Space = 2,
    }
    #endregion
}
