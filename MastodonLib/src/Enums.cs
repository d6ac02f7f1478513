/*
 * OAuth scope values and status visibility levels, as two plain enums.
 */
namespace MastodonLib
{
    public enum OAuthScope
    {
        /// <summary>
        /// Scope values are distinct powers of two, so bitwise OR can combine them.
        /// </summary>
        read = 0x01,
        write = 0x02,
        follow = 0x04
    }

    public enum Visibility
    {
        Public,
        Unlisted,
        Private,
        Direct
    }
}
