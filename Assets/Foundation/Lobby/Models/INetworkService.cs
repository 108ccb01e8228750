/*
 * Contract for a room-based network session: find games, connect, start and disconnect, report
 * host, client and authority roles and connection ids, then publish messages to a target group, a
 * single client or a named string channel and subscribe to channels. The asynchronous-style calls
 * return the project's own Task types.
 */
using Foundation.Core;
using System;

namespace Foundation.Lobby.Models
{
    public interface INetworkService
    {
        bool IsRoomConnected { get; }

        bool IsClient { get; }

        bool IsHost { get; }

        bool IsAuthority { get; }

        Task<NetworkGame[]> Find();

        Task Connect(NetworkGame game);

        Task StartGame();

        void Disconnect();

        int AuthorityId { get; }

        int ConnectionId { get; }

        int[] Connections { get; }

        void Publish(NetworkTarget mode, object message);

        void Publish(int clientId, object message);

        void Publish(string channel, string message);

        void Subscribe(string channel, Action<string, string> callback);

        void Unsubscribe(string channel, Action<string, string> callback);

        void ClearBuffer();

        void LoadNetworkLevel(string levelId);
    }
}
