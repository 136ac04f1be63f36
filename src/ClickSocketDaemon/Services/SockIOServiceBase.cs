/*
 * Base for Socket.IO services: Connect records the room, closes any earlier socket and creates a
 * new SockIO whose connect and leave-room events it relays as its own, leaving subclasses to
 * attach handlers and open the connection. Handler work goes through Callback or CallbackAsync,
 * which wrap it with start, finish and error logging.
 */
using cspLogs.Exceptions;
using SocketIOLib;
using SocketIOLib.QuestionnaireApp;
using SocketIOLib.WebApp.Dto;
using System;
using System.Threading.Tasks;
using SocketIOLib.QuestionnaireApp.Models;

namespace ClickSocketDaemon.Services
{
    public abstract class SockIOServiceBase : ISockIOService
    {
        /// <summary>
        /// Null until the first Connect, then replaced by a new instance on every Connect.
        /// </summary>
        protected SockIO _sock;

        protected String _room;

        protected bool _isConnected = false;


        public event Action<String> OnLogging;
        public event Action OnLeaveRoom;
        public event Action<string> OnLoadRoom;
        public event Action<bool> OnConnectChanged;

        /// <summary>
        /// 콜백 래퍼, 콜백 함수를 호출하고 로깅을 추가합니다.
        /// </summary>
        /// <param name="kind">작업 종류</param>
        /// <param name="action">콜백 함수</param>
        private void CallbackWrapper(string kind, Action action)
        {
            try
            {
                OnLogging?.Invoke($"[{kind}] 호출");
                action();
                OnLogging?.Invoke($"[{kind}] 완료");
            }
            catch (SocketIOException e)
            {
                OnLogging?.Invoke($"[{kind}] 오류: {e.Message}");
                throw e;
            }
            catch (Exception e)
            {
                new ExceptionLogService().LoggingErrorAsync(e);
                OnLogging?.Invoke($"[{kind}] 오류: {e.Message}");
                throw;
            }
        }

        /// <summary>
        /// 비동기 작업에 대한 콜백을 처리합니다.
        /// </summary>
        /// <param name="kind">작업 종류</param>
        /// <param name="action">비동기 작업 함수</param>
        protected void CallbackAsync(string kind, Func<Task> action)
        {
            // Blocking with GetAwaiter().GetResult() keeps the wrapper's try block around the
            // whole async work and surfaces the original exception rather than an
            // AggregateException.
            CallbackWrapper(kind, () => action().GetAwaiter().GetResult());
        }

        /// <summary>
        /// 동기 작업에 대한 콜백을 처리합니다.
        /// </summary>
        /// <param name="kind">작업 종류</param>
        /// <param name="action">동기 작업 함수</param>
        protected void Callback(string kind, Action action)
        {
            CallbackWrapper(kind, action);
        }


        /// <summary> 지정된 룸으로 접속, 기존 접속시 해당 접속을 종료 </summary>
        public virtual async Task Connect(string room)
        {
            // The room is stored before the new socket exists so that _sock_OnConnected can join
            // it once the subclass connects.
            _room = room;

            // On the first call _sock is null and nothing is disconnected.
            await Disconnect();

            this._sock = new SockIO();
            this._sock.OnConnected += this._sock_OnConnected;
            this._sock.OnLeaveRoom += this._sock_OnLeaveRoom;
        }

        /// <summary> 기존 접속 종료 </summary>
        public virtual async Task Disconnect()
        {
            if (this._sock != null)
            {
                await this._sock.DisConnect();
            }
        }

        /// <summary>
        /// State and room events are raised before any join. With an empty room and connect true it
        /// returns without joining or logging; with a room and connect true it joins and logs; when
        /// connect is false it skips the join and logs the disconnect.
        /// </summary>
        private void _sock_OnConnected(bool connect)
        {
            this._isConnected = connect;
            OnConnectChanged?.Invoke(connect);
            OnLoadRoom?.Invoke(_room);

            if (String.IsNullOrEmpty(_room) && connect)
            {
                return;
            }

            if (!String.IsNullOrEmpty(_room) && connect)
            {
                this._sock.JoinRoom(_room);
            }

            OnLogging?.Invoke(connect ? "접속했습니다." : "접속이 끊어졌습니다.");
        }

        private void _sock_OnLeaveRoom(JoinRoomDto dto)
        {
            OnLeaveRoom?.Invoke();
            OnLogging?.Invoke("Disconnect Room: " + dto.Room);
        }
    }
}
