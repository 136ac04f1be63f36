using ClickSocketDaemon.Services;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace ClickSocketDaemon.Lib
{
    public class SocketServicePublisher
    {
        readonly IHsService _hsService;

        List<SocketIOType> _subscribers = new List<SocketIOType>();

        /// <summary>
        /// SocketService 구독매체
        /// </summary>
        /// <param name="hsService"></param>
        public SocketServicePublisher(IHsService hsService)
        {
            _hsService = hsService;
        }

        /// <summary>
        /// 구독할 SocketIOType 목록 전체 설정하기기
        /// </summary>
        /// <param name="subscribers"></param>
        public void SetSubscriberAll(IEnumerable<SocketIOType> subscribers)
        {
            // Copies the sequence, so later changes to the caller's collection are not seen, and a
            // null argument throws. A loop already running in ConnectAll or DisconnectAll keeps
            // iterating the old list.
            _subscribers = new List<SocketIOType>(subscribers);
        }

        /// <summary>
        /// 구독중인 모든 소켓 연결 끊기
        /// </summary>
        /// <returns></returns>
        public async Task DisconnectAll()
        {
            if (_subscribers != null)
            {
                foreach (var e in _subscribers)
                {
                    // Sockets are disconnected one at a time in list order; an exception stops the
                    // remaining ones.
                    await _hsService.DisconnectSocketIO(e);
                }
            }
        }


        /// <summary>
        /// 구독된 목록 소켓 연결
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public async Task ConnectAll(string room)
        {
            foreach (var e in _subscribers)
            {
                // Same sequential order as DisconnectAll; an empty list connects nothing.
                await _hsService.ConnectSocketIO(e, room);
            }
        }
    }
}
