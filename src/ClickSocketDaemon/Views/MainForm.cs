/*
 * The main window shows login progress, the shared room, one status panel per socket type and a
 * rolling log, all driven by an IHsController that is set after construction. Any thread may call
 * the IHsView methods: each one moves its work onto the UI thread through OnUi, so the controls
 * and the status dictionary are touched only there. The buttons forward to the controller, and a
 * one-minute timer, started when the form is first shown, calls Ping on the thread pool.
 * AddSocketStatusControls must run before ConnectChanged, JoinRoom or VisibleControls have
 * anything to act on.
 */
using ClickSocketDaemon.Controllers;
using ClickSocketDaemon.Controls;
using ClickSocketDaemon.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ClickSocketDaemon.Views
{
    /// <summary> 메인 화면: 로그인 진행 상태, 룸, 연결별 상태, 로그 </summary>
    public class MainForm : Form, IMainView
    {
        /// <summary>
        /// When the log reaches this many lines, the older half is dropped before the next line is
        /// appended.
        /// </summary>
        private const int MaxLogLines = 1000;

        /// <summary>
        /// Null until SetController runs; the handlers use ?. so clicks or ticks before then do
        /// nothing.
        /// </summary>
        private IHsController _controller;

        /// <summary>
        /// One status control per socket type. It is read and written only inside OnUi callbacks,
        /// so it needs no lock.
        /// </summary>
        private readonly Dictionary<SocketIOType, SocketStatusControl> _statusControls = new Dictionary<SocketIOType, SocketStatusControl>();

        private readonly Label _loginLabel = new Label { Location = new Point(12, 12), Size = new Size(200, 20) };
        private readonly Label _roomLabel = new Label { Location = new Point(12, 38), Size = new Size(300, 20), Text = "룸: -" };
        private readonly Button _settingsButton = new Button { Location = new Point(330, 10), Size = new Size(100, 28), Text = "설정" };
        private readonly Button _clickDeskButton = new Button { Location = new Point(440, 10), Size = new Size(100, 28), Text = "클릭데스크" };
        private readonly FlowLayoutPanel _statusPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 72, Padding = new Padding(6) };
        private readonly TextBox _logBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        /// <summary>
        /// A WinForms timer, so Tick fires on the UI thread; 60 * 1000 ms is one minute.
        /// </summary>
        private readonly Timer _pingTimer = new Timer { Interval = 60 * 1000 };

        public MainForm()
        {
            Text = "ClickSocketDaemon";
            ClientSize = new Size(900, 480);
            StartPosition = FormStartPosition.CenterScreen;

            var header = new Panel { Dock = DockStyle.Top, Height = 66 };
            header.Controls.Add(_loginLabel);
            header.Controls.Add(_roomLabel);
            header.Controls.Add(_settingsButton);
            header.Controls.Add(_clickDeskButton);

            // Add order sets the docking. WinForms docks the last-added control first, so the
            // header takes the top, the status panel sits under it and the Fill log box gets the
            // space that remains.
            Controls.Add(_logBox);
            Controls.Add(_statusPanel);
            Controls.Add(header);

            _settingsButton.Click += (s, e) => _controller?.ShowSettings();
            _clickDeskButton.Click += (s, e) => _controller?.RouteToClickDeskWebSite();
            // Ping runs on the thread pool so that a slow call does not freeze the UI thread that
            // raised the tick.
            _pingTimer.Tick += (s, e) => Task.Run(() => _controller?.Ping());
            // The timer starts on Shown, so the first ping comes one minute after the window first
            // appears, not at construction.
            Shown += (s, e) => _pingTimer.Start();
        }

        /// <summary>
        /// Runs the action on the UI thread. A call from another thread is queued with BeginInvoke
        /// and returns at once, so the caller never waits for the update. A call made after the
        /// form is disposed does nothing.
        /// </summary>
        private void OnUi(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        public void SetController(IHsController controller)
        {
            _controller = controller;
        }

        public void SetLoginProgressStatus(LoginProgressStatus status)
        {
            OnUi(() =>
            {
                switch (status)
                {
                    case LoginProgressStatus.LOADING:
                        _loginLabel.Text = "로그인 중...";
                        _loginLabel.ForeColor = Color.Black;
                        break;
                    case LoginProgressStatus.SOCKET_CONNECTING:
                        _loginLabel.Text = "소켓 연결 중...";
                        _loginLabel.ForeColor = Color.Black;
                        break;
                    case LoginProgressStatus.DONE:
                        _loginLabel.Text = "로그인 완료";
                        _loginLabel.ForeColor = Color.Green;
                        break;
                    case LoginProgressStatus.FAIL:
                        _loginLabel.Text = "로그인 실패";
                        _loginLabel.ForeColor = Color.Red;
                        break;
                }
            });
        }

        public void AddSocketStatusControls(IEnumerable<SocketIOType> types)
        {
            // The types are materialized on the caller's thread so the lambda holds a fixed
            // snapshot rather than a sequence that is enumerated later.
            var list = types.ToList();
            OnUi(() =>
            {
                // Types that already have a control are skipped, so repeated or duplicate types
                // never add a second panel.
                foreach (var type in list.Where(t => !_statusControls.ContainsKey(t)))
                {
                    var control = new SocketStatusControl(type);
                    _statusControls[type] = control;
                    _statusPanel.Controls.Add(control);
                }
            });
        }

        public void VisibleControls(IEnumerable<SocketIOType> types)
        {
            var list = types.ToList();
            OnUi(() =>
            {
                foreach (var pair in _statusControls)
                {
                    // Controls whose type is not in the list are hidden, not removed. Types in the
                    // list that have no control are ignored.
                    pair.Value.Visible = list.Contains(pair.Key);
                }
            });
        }

        public void ConnectChanged(SocketIOType type, bool connected)
        {
            OnUi(() =>
            {
                // A type with no control is ignored silently, so updates sent before
                // AddSocketStatusControls are lost.
                if (_statusControls.TryGetValue(type, out var control))
                {
                    control.SetConnected(connected);
                }
            });
        }

        public void JoinRoom(SocketIOType type, string room)
        {
            OnUi(() =>
            {
                if (_statusControls.TryGetValue(type, out var control))
                {
                    control.SetRoom(room);
                }
            });
        }

        public void SetRoom(string room)
        {
            OnUi(() => _roomLabel.Text = "룸: " + (string.IsNullOrEmpty(room) ? "-" : room));
        }

        public void Log(SocketIOType type, string text)
        {
            // The timestamp is taken at call time, before marshalling, so a queued line keeps the
            // time of the event rather than the time it is displayed.
            var line = $"[{DateTime.Now:HH:mm:ss}] [{SocketStatusControl.TypeToText(type)}] {text}";
            OnUi(() =>
            {
                // Trim example: at 1000 entries in Lines, Skip(500) keeps the last 500, and then
                // the new line is appended after them.
                if (_logBox.Lines.Length >= MaxLogLines)
                {
                    _logBox.Lines = _logBox.Lines.Skip(MaxLogLines / 2).ToArray();
                }
                _logBox.AppendText(line + Environment.NewLine);
            });
        }
    }
}
