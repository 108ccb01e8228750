/*
 * Lobby lifecycle states, marked as a cached message with OnePerType set.
 */
using Foundation.Core;

namespace Foundation.Lobby.Models
{
    [CachedMessage(OnePerType = true)]
    public enum LobbyState
    {
        Ready,

        LobbyPlay,

        GamePlay,

        Stop,

        Unready,
    }
}
