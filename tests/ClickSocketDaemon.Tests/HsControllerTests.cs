/*
 * Drives the controller's sign-in, web-site and ping jobs against a recording view, then asserts
 * on the ordered strings that view collects. Field initializers snapshot the saved account, the
 * ping date and the current user before a test changes them. The constructor attaches the view.
 * Dispose disconnects the questionnaire socket and writes the snapshots back, so every test leaves
 * settings as it found them. Connection events arrive asynchronously, so tests poll the view with
 * WaitFor before checking anything that depends on a live connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ClickSocketDaemon.Controllers;
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Services;
using ClickSocketDaemon.Utils;
using ClickSocketDaemon.Views;
using cspModCommon;
using Xunit;
using static ClickSocketDaemon.Tests.TestSupport;

namespace ClickSocketDaemon.Tests
{
    /// <summary> The window's jobs through the program's HsController, with a recording window; the account munjin (room-1002). </summary>
    public class HsControllerTests : IDisposable
    {
        private readonly HsAccount _account = SettingsUtil.GetHsAccount();
        private readonly DateTime _pingDate = SettingsText.SocketDaemonPingDate;
        private readonly HsUser _user = Get<IHsUserService>().User;
        private readonly IHsController _controller = Get<IHsController>();
        private readonly View _view = new View();

        /// <summary>
        /// The controller reports only to this view, so every assertion reads the view's call log.
        /// </summary>
        public HsControllerTests() => _controller.SetView(_view);

        public void Dispose()
        {
            // Wait blocks because Dispose is synchronous; the disconnect comes first so a
            // connection opened by one test is not seen by the next.
            Get<IHsService>().DisconnectSocketIO(SocketIOType.Questionnaire).Wait();
            SettingsUtil.SaveHsAccount(_account.Id, _account.Pw);
            SettingsText.SocketDaemonPingDate = _pingDate;
            Get<IHsUserService>().SetUser(_user);
        }

        /// <summary>
        /// The controller's SignIn takes no arguments and reads the account from settings, so the
        /// helper saves the account first.
        /// </summary>
        private Task SignIn(string id, string pw)
        {
            SettingsUtil.SaveHsAccount(id, pw);
            return _controller.SignIn();
        }

        [Fact]
        public async Task SignIn_connects_only_the_connections_of_the_account_settings_to_its_room()
        {
            await SignIn("munjin", "munjin1234");
            Assert.Equal(new[] { "status LOADING", "status SOCKET_CONNECTING", "status DONE" }, _view.Of("status"));
            Assert.Equal(new[] { "add Questionnaire", "visible Questionnaire", "room room-1002" }, _view.Of("add", "visible", "room"));
            _view.WaitFor("connected Questionnaire True");
            // The reply to an emit into room-1002 must not contain NO_DAEMON once the
            // questionnaire connection reports it is up.
            Assert.DoesNotContain("NO_DAEMON", Emit("/hs", "room-1002", "getReceiptionPatients", new { }).ToString());
        }

        [Fact]
        public async Task SignIn_with_an_empty_account_fails_before_asking_the_server()
        {
            await SignIn("", "");
            // Filtering on "add" as well proves no socket controls were added: only the two status
            // calls appear.
            Assert.Equal(new[] { "status LOADING", "status FAIL" }, _view.Of("status", "add"));
        }

        [Fact]
        public async Task SignIn_with_a_refused_password_connects_nothing()
        {
            await SignIn("munjin", "wrong-pw");
            // A refused password still calls add and visible, but with empty lists, which
            // string.Join turns into "add " and "visible ".
            Assert.Equal(new[] { "add ", "visible " }, _view.Of("add", "visible"));
            // The pause gives a late connection event time to arrive before the test asserts that
            // none reported True.
            Thread.Sleep(500);
            Assert.DoesNotContain(_view.Of("connected"), c => c.EndsWith("True"));
        }

        [Fact]
        public void The_ClickDesk_web_site_opens_in_chrome_with_the_saved_id_and_pw()
        {
            var log = Path.Combine(Path.GetTempPath(), "hscontroller-chrome.log");
            File.Delete(log);
            // PATH gets the stubs directory prepended, and CHROME_LOG names the file that the test
            // then waits for and reads as the opened URL.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("CHROME_LOG", log);
            // The ampersand and the space check query encoding: they must come out as %26 and + in
            // the URL.
            SettingsUtil.SaveHsAccount("munjin", "a&b c");
            _controller.RouteToClickDeskWebSite();
            // Polls up to 50 × 100 ms, about 5 s, for the log to appear.
            for (var i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Equal("https://hs.vendor.example/desk?id=munjin&pw=a%26b+c", new Uri(File.ReadAllText(log).Trim()).AbsoluteUri);
            Assert.Equal("munjin", SettingsUtil.GetHsAccount().Id); // the settings (DB connection) survive the URL encoding under Mono
        }

        [Fact]
        public async Task Ping_stores_the_date_only_while_every_used_connection_is_up()
        {
            // A far-past date makes any write by Ping detectable.
            var old = new DateTime(2000, 1, 1);
            await SignIn("munjin", "munjin1234");
            _view.WaitFor("connected Questionnaire True");
            SettingsText.SocketDaemonPingDate = old;
            _controller.Ping();
            Assert.InRange(SettingsText.SocketDaemonPingDate, DateTime.Now.AddSeconds(-5), DateTime.Now);

            // With the only used connection down, Ping must leave the stored date untouched.
            await Get<IHsService>().DisconnectSocketIO(SocketIOType.Questionnaire);
            _view.WaitFor("connected Questionnaire False");
            SettingsText.SocketDaemonPingDate = old;
            _controller.Ping();
            Assert.Equal(old, SettingsText.SocketDaemonPingDate);
        }

        /// <summary>
        /// Records each call as "kind args"; every access to the list is under its lock, so WaitFor
        /// can poll while connection callbacks add entries.
        /// </summary>
        private class View : IMainView
        {
            private readonly List<string> _calls = new List<string>();
            private void Add(string call) { lock (_calls) _calls.Add(call); }
            /// <summary>
            /// Matching is on the first word plus a space and keeps call order; for example,
            /// Of("status", "add") after a failed sign-in gives ["status LOADING", "status FAIL"].
            /// </summary>
            public string[] Of(params string[] kinds) { lock (_calls) return _calls.Where(c => kinds.Any(k => c.StartsWith(k + " "))).ToArray(); }
            /// <summary>
            /// The kind is the call's first word; it polls up to 100 × 100 ms, about 10 s, then
            /// asserts, so a timeout fails with the collected calls shown.
            /// </summary>
            public void WaitFor(string call) { for (var i = 0; i < 100 && !Of(call.Split(' ')[0]).Contains(call); i++) Thread.Sleep(100); Assert.Contains(call, Of(call.Split(' ')[0])); }
            public void SetController(IHsController controller) { }
            public void SetLoginProgressStatus(LoginProgressStatus status) => Add("status " + status);
            public void AddSocketStatusControls(IEnumerable<SocketIOType> types) => Add("add " + string.Join(",", types));
            public void VisibleControls(IEnumerable<SocketIOType> types) => Add("visible " + string.Join(",", types));
            public void ConnectChanged(SocketIOType type, bool connected) => Add($"connected {type} {connected}");
            public void JoinRoom(SocketIOType type, string room) => Add($"join {type} {room}");
            public void SetRoom(string room) => Add("room " + room);
            public void Log(SocketIOType type, string text) { }
        }
    }
}
