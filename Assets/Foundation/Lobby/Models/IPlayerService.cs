/*
 * Contract for a player roster that exposes the local player, lookup by id, and add, remove,
 * update and clear.
 */
namespace Foundation.Lobby.Models
{
    public interface IPlayerService
    {
        PlayerInfo LocalPlayer { get; }

        PlayerInfo[] GetPlayers();

        PlayerInfo GetPlayer(string playerId);

		void Clear();

		void Add (PlayerInfo p);

		void Remove (PlayerInfo p);

		void Update (PlayerInfo p);
    }
}
