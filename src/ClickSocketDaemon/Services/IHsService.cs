/*
 * Public surface of HsService: socket events tagged by SocketIOType, per-type connect and
 * disconnect, the health ping, sign-in that fixes the used socket types, and helpers for the desk
 * site and client proxy.
 */
using ClickSocketDaemon.Models;
using System;
using System.Threading.Tasks;

namespace ClickSocketDaemon.Services
{
    public interface IHsService
    {
        System.Collections.Generic.IEnumerable<SocketIOType> UseSocketTypes { get; }
        event Action<SocketIOType, string> OnLogging;

        event Action<SocketIOType> OnLeaveRoom;

        event Action<SocketIOType, string> OnLoadRoom;

        event Action<SocketIOType, bool> OnConnectChanged;

        Task ConnectSocketIO(SocketIOType socketType, string room);

        Task DisconnectSocketIO(SocketIOType socketType);

        void Ping();

        void RouteToClickDeskWebSite();

        void StartClientProxy();

        Task SetUseSocketsWithSignIn(string id, string pw);
    }
}
