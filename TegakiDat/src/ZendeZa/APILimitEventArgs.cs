/*
 * Event data holding an API count and its limit, both defaulting to 350.
 */
namespace ZendeZa
{
    public class APILimitEventArgs : System.EventArgs
    {
        public int APILateCount = 350;
        public int APILateLimit = 350;
    }
}
