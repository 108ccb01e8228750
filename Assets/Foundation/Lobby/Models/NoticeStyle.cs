/*
 * Display styles for notices, with Custom beside the four standard ones.
 */
using Foundation.Core;

namespace Foundation.Lobby.Models
{
    public enum NoticeStyle
    {
        Log,
        Warning,
        Error,
        Success,
        Custom,
    }
}
