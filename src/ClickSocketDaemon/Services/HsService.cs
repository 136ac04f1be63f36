/*
 * Coordinates the daemon's three Socket.IO services (Questionnaire, ClickDesk, WebApp) and the
 * signed-in user. The constructor re-raises each service's events tagged with its SocketIOType and
 * records connection state in a shared dictionary. SetUseSocketsWithSignIn fetches the user with
 * settings, stores it and derives the socket types in use. Ping then checks MySQL and updates the
 * ping timestamp only while each used socket is connected.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using cspModCommon;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Repositories;
using ClickSocketDaemon.Utils;
using ConvenientLib.Common.Utils;

namespace ClickSocketDaemon.Services
{
    public class HsService : IHsService
    {
        private readonly ISockIOHsService _sockIOHsService;
        private readonly ISockClickDeskHsService _sockClickDeskHsService;
        private readonly ISockIOWebAppService _sockIOWebAppService;
        private readonly IMySqlRepository _mySqlRepository;
        private readonly IApiService _apiService;
        private readonly IHsUserService _hsUserService;

        public IEnumerable<SocketIOType> UseSocketTypes => _useSocketTypes;

        public event Action<SocketIOType, string> OnLogging;

        public event Action<SocketIOType> OnLeaveRoom;

        public event Action<SocketIOType, string> OnLoadRoom;

        public event Action<SocketIOType, bool> OnConnectChanged;

        /// <summary>
        /// Last reported connection state per socket type, written from socket event callbacks; a
        /// type that never reported reads as false through TryGetValue.
        /// </summary>
        private ConcurrentDictionary<SocketIOType, bool> _connectedDict = new ConcurrentDictionary<SocketIOType, bool>();

        /// <summary>
        /// Empty until SetUseSocketsWithSignIn runs, so before sign-in AnySocketsDisconnected
        /// reports false.
        /// </summary>
        private IEnumerable<SocketIOType> _useSocketTypes = Enumerable.Empty<SocketIOType>();

        public HsService(
            ISockIOHsService sockIOHsService,
            ISockClickDeskHsService sockClickDeskHsService,
            ISockIOWebAppService sockIOWebAppService,
            IMySqlRepository mySqlRepository,
            IApiService apiService,
            IHsUserService hsUserService
        )
        {
            _sockIOHsService = sockIOHsService;
            _sockClickDeskHsService = sockClickDeskHsService;
            _sockIOWebAppService = sockIOWebAppService;
            _mySqlRepository = mySqlRepository;
            _apiService = apiService;
            _hsUserService = hsUserService;

            // Subscribing in the constructor means state changes are recorded from the start,
            // before any Connect call; each service is wired once per HsService instance.
            AddEvents(_sockIOHsService, SocketIOType.Questionnaire);
            AddEvents(_sockClickDeskHsService, SocketIOType.ClickDesk);
            AddEvents(_sockIOWebAppService, SocketIOType.WebApp);
        }

        private void AddEvents(ISockIOService socketService, SocketIOType socketType)
        {
            socketService.OnLogging += (string logText) =>
            {
                OnLogging?.Invoke(socketType, logText);
            };
            socketService.OnLeaveRoom += () =>
            {
                OnLeaveRoom?.Invoke(socketType);
            };
            socketService.OnConnectChanged += (bool connected) =>
            {
                OnConnectChanged?.Invoke(socketType, connected);
                // Listeners are notified before the dictionary is updated, so a listener that
                // calls Ping inside the event still sees the old state for this type.
                _connectedDict[socketType] = connected;
            };
            socketService.OnLoadRoom += (string room) =>
            {
                OnLoadRoom?.Invoke(socketType, room);
            };
        }

        private ISockIOService GetSocketService(SocketIOType socketType)
        {
            switch (socketType)
            {
                case SocketIOType.ClickDesk:
                    return _sockClickDeskHsService;
                case SocketIOType.WebApp:
                    return _sockIOWebAppService;
                case SocketIOType.Questionnaire:
                // Any other value falls back to the questionnaire service rather than throwing.
                default:
                    return _sockIOHsService;
            }
        }

        public async Task ConnectSocketIO(SocketIOType socketType, string room)
        {
            await GetSocketService(socketType).Connect(room);
        }

        /// <summary>
        /// Connects only the questionnaire and ClickDesk services, one after the other; WebApp is
        /// not joined by this overload, and an exception from the first skips the second.
        /// </summary>
        public async Task ConnectSocketIO(string room)
        {
            await _sockIOHsService.Connect(room);
            await _sockClickDeskHsService.Connect(room);
        }

        public async Task DisconnectSocketIO(SocketIOType socketType)
        {
            await GetSocketService(socketType).Disconnect();
        }

        private bool AnySocketsDisconnected()
        {
            // No socket types in use, whether from no sign-in or none enabled, counts as nothing
            // disconnected.
            if (_useSocketTypes.Count() == 0)
            {
                return false;
            }
            // _useSocketTypes is a deferred yield sequence, so Count and Any each re-run
            // GetUseSocketTypes against the user object captured at sign-in.
            return _useSocketTypes.Any(socketType =>
            {
                _connectedDict.TryGetValue(socketType, out bool connected);
                return !connected;
            });
        }

        public void Ping()
        {
            try
            {
                // A failing MySQL ping throws into the catch, which logs the message and leaves
                // the ping date unchanged.
                _mySqlRepository.Ping();

                if (AnySocketsDisconnected())
                {
                    return;
                }

                // Reached only when the database answered and every used socket is connected.
                SettingsText.SocketDaemonPingDate = DateTime.Now;
            }
            catch (Exception e)
            {
                LogUtils.Save(e.Message);
            }
        }

        public void RouteToClickDeskWebSite()
        {
            var account = SettingsUtil.GetHsAccount();
            // When IsAnyEmpty reports a missing value, a message box is shown and no browser is
            // opened.
            if (account.IsAnyEmpty())
            {
                MessageBox.Show("설정에서 계정 정보를 먼저 입력하세요.");
                return;
            }
            var queryString = new NameValueCollection
            {
                { "id", account.Id },
                { "pw", account.Pw }
            };
            // HttpUtil appends the id and pw pairs above as the query string of the opened URL.
            BrowserUtil.OpenUrlInPreferredBrowser(HttpUtil.BuildUrlWithQueryString("https://hs.vendor.example/desk", queryString));
        }

        public void StartClientProxy() 
        {
            new ClientProxyManager().Run();
        }

        private IEnumerable<SocketIOType> GetUseSocketTypes(HsUser user)
        {
            // The null-conditional chain makes a null user or a missing settings section yield
            // nothing for that type; the yield order is Questionnaire, ClickDesk, WebApp.
            if (user?.Settings?.Questionnaire?.Use == true)
            {
                yield return SocketIOType.Questionnaire;
            }
            if (user?.Settings?.ClickDesk?.Use == true)
            {
                yield return SocketIOType.ClickDesk;
            }
            if (user?.Settings?.WebApp?.Use == true)
            {
                yield return SocketIOType.WebApp;
            }
        }

        public async Task FetchSignIn(string id, string pw)
        {
            var user = await _apiService.FetchSignIn(new SignInDto
            {
                UserId = id,
                Password = pw,
                WithSettings = true
            });
            // Whatever the API returns replaces the stored user.
            _hsUserService.SetUser(user);
        }

        public async Task SetUseSocketsWithSignIn(string id, string pw)
        {
            await FetchSignIn(id, pw);
            // Must come after FetchSignIn so the sequence is built from the freshly stored user.
            _useSocketTypes = GetUseSocketTypes(_hsUserService.User);
        }
    }
}
