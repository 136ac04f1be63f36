/*
 * View-side contracts. IMainView is what the main controller drives, and MainForm implements it
 * thread-safely. ISettingsView exposes the settings form's two fields plus Close.
 * LoginProgressStatus lists the four login stages that MainForm renders as label text and colour.
 */
using ClickSocketDaemon.Controllers;
using ClickSocketDaemon.Services;
using System.Collections.Generic;

namespace ClickSocketDaemon.Views
{
    public enum LoginProgressStatus
    {
        LOADING,
        SOCKET_CONNECTING,
        DONE,
        FAIL
    }

    public interface IMainView
    {
        void SetController(IHsController controller);
        void SetLoginProgressStatus(LoginProgressStatus status);
        void AddSocketStatusControls(IEnumerable<SocketIOType> types);
        void VisibleControls(IEnumerable<SocketIOType> types);
        void ConnectChanged(SocketIOType type, bool connected);
        void JoinRoom(SocketIOType type, string room);
        void SetRoom(string room);
        void Log(SocketIOType type, string text);
    }

    public interface ISettingsView
    {
        string Id { get; set; }
        string Pw { get; set; }
        void Close();
    }
}
