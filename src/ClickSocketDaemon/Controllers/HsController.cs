/*
 * Wires the Hs service, a socket publisher and the main view together to sign in and keep socket
 * connections. The constructor subscribes to service events and forwards each one to the view.
 * SignIn reloads the account from settings, drops existing sockets, signs in to learn which socket
 * types to use, builds view controls for them and connects them with the user's room key.
 * ProcessLogin wraps that flow in loading, done and fail statuses. SetView must run before any
 * service event or sign-in, since the handlers and ProcessLogin use _view without a null check.
 */
using ClickSocketDaemon.Controls;
using ClickSocketDaemon.Lib;
using ClickSocketDaemon.Router;
using ClickSocketDaemon.Services;
using ClickSocketDaemon.Utils;
using ClickSocketDaemon.Views;
using System;
using System.Threading.Tasks;

namespace ClickSocketDaemon.Controllers
{
    public class HsController : IHsController
    {
        /// <summary>
        /// 화면
        /// </summary>
        private IMainView _view;

        /// <summary>
        /// 계정 정보
        /// </summary>
        private Models.HsAccount _account;

        /// <summary>
        /// Hs 서비스
        /// </summary>
        private readonly IHsService _hsService;

        /// <summary>
        /// 라우터
        /// </summary>
        private readonly IRouter _router;

        /// <summary>
        /// 치과 유저 서비스
        /// </summary>
        private readonly IHsUserService _hsUserService;

        /// <summary>
        /// SocketServicePublisher
        /// </summary>
        private SocketServicePublisher _socketSvcPublisher;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="hsService"></param>
        /// <param name="router"></param>
        /// <param name="hsUserService"></param>
        public HsController(IHsService hsService, IRouter router, IHsUserService hsUserService)
        {
            _hsService = hsService;
            _router = router;
            _hsUserService = hsUserService;

            // service
            _hsService.OnLogging += _hsService_OnLogging;
            // These handlers use _view directly, so an event raised before SetView would throw a
            // NullReferenceException.
            _hsService.OnConnectChanged += _hsService_OnConnectChanged;
            _hsService.OnLeaveRoom += _hsService_OnLeaveRoom;
            _hsService.OnLoadRoom += _hsService_OnLoadRoom;

            //subscriber
            _socketSvcPublisher = new SocketServicePublisher(_hsService);
        }

        private void _hsService_OnLoadRoom(SocketIOType socketType, string room)
        {
            _view.JoinRoom(socketType, room);
        }

        private void _hsService_OnLeaveRoom(SocketIOType socketType)
        {
            // Leaving a room is sent to the view as JoinRoom with a null room rather than through
            // a separate view call.
            _view.JoinRoom(socketType, null);
        }

        private void _hsService_OnConnectChanged(SocketIOType socketType, bool connected)
        {
            _view.ConnectChanged(socketType, connected);
        }

        private void _hsService_OnLogging(SocketIOType socketType, string logText)
        {
            _view.Log(socketType, logText);
        }

        public void SetView(IMainView view)
        {
            // The view gets its controller reference before the controller keeps the view.
            view.SetController(this);
            _view = view;
        }

        public void LoadSettings()
        {
            _account = SettingsUtil.GetHsAccount();
        }

        /// <summary>
        /// Log in 처리
        /// </summary> 
        private async Task ProcessLogin(Func<Task<bool>> callback)
        {
            _view.SetLoginProgressStatus(LoginProgressStatus.LOADING);
            try
            {
                // The callback returns false for a handled failure such as empty credentials; a
                // thrown exception is caught below and also shown as FAIL, so SignIn does not
                // rethrow exceptions from the callback.
                var success = await callback();
                _view.SetLoginProgressStatus(success ? LoginProgressStatus.DONE : LoginProgressStatus.FAIL);
            }
            catch (Exception)
            {
                _view.SetLoginProgressStatus(LoginProgressStatus.FAIL);
            }
        }

        /// <summary>
        /// 치과 로그인
        /// </summary>
        public async Task SignIn()
        {
            await ProcessLogin(async () =>
            {
                // Reloading on every sign-in lets credentials saved through ShowSettings take
                // effect without restarting.
                LoadSettings();

                // Sockets are dropped before the empty-credential check, so a re-login with empty
                // settings still leaves no old connection open.
                await _socketSvcPublisher.DisconnectAll();

                if (_account.IsAnyEmpty())
                {
                    return false;
                }
                await _hsService.SetUseSocketsWithSignIn(_account.Id, _account.Pw);
                // Subscribers depend on UseSocketTypes, which is read after
                // SetUseSocketsWithSignIn has run.
                _socketSvcPublisher.SetSubscriberAll(_hsService.UseSocketTypes);

                //소켓 연결 전에 처리
                _view.AddSocketStatusControls(_hsService.UseSocketTypes);
                _view.VisibleControls(_hsService.UseSocketTypes);

                // This interim status replaces LOADING; ProcessLogin sets DONE or FAIL after the
                // callback returns.
                _view.SetLoginProgressStatus(LoginProgressStatus.SOCKET_CONNECTING);
                // If no user is signed in, User is null and a null room key is passed to
                // ConnectAll and SetRoom.
                await _socketSvcPublisher.ConnectAll(_hsUserService.User?.RoomKey);

                _view.SetRoom(_hsUserService.User?.RoomKey);

                return true;
            });
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public async void Initialize()
        {
            // The client proxy is started and pinged before the first sign-in.
            _hsService.StartClientProxy();
            _hsService.Ping();
            await SignIn();
        }

        /// <summary>
        /// Ping
        /// </summary>
        public void Ping()
        {
            _hsService.Ping();
        }

        public void ShowSettings()
        {
            // After the settings screen saves, this callback runs a full SignIn again with the
            // newly stored account.
            _router.ShowSettings(async () =>
            {
                await SignIn();
            });
        }

        public void RouteToClickDeskWebSite()
        {
            _hsService.RouteToClickDeskWebSite();
        }

    }
}
