/*
 * Declares the kinds of request a caller can make and a delegate for completion callbacks.
 */
using OAuth;

namespace ZendeZa
{
    public delegate void CompleateEventDelegate(CompleateEventArgs e);

    public enum RequestType
    {
        Retweet,
        Favorite,
        UnFavorite,
        Delete,
        Follow,
        UnFollow,
        Block,
        SpamReport,
        ListMemberAdd,
        ListMemberRemove,
        ListAdd,
        ListDelete,
        GetStatus
    }
}
