/*
 * An empty class with no members, so it holds no state.
 */
namespace Foundation.Lobby.Models
{
    public class PlayerInfo { }
}
