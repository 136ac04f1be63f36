/*
 * A fixed-size bordered panel that shows one socket connection: a bold type name, a green or red
 * connection state and the current room. MainForm creates one per socket type and updates it
 * through SetConnected and SetRoom, and TypeToText is shared so log lines use the same type names.
 */
using ClickSocketDaemon.Services;
using System.Drawing;
using System.Windows.Forms;

namespace ClickSocketDaemon.Controls
{
    /// <summary> 소켓 연결 하나의 상태 (종류, 연결 여부, 룸) </summary>
    public class SocketStatusControl : UserControl
    {
        /// <summary>
        /// Label positions are absolute inside the 280x60 control: name and state share the first
        /// row and the room takes the second.
        /// </summary>
        private readonly Label _nameLabel = new Label { Location = new Point(8, 8), Size = new Size(90, 20) };
        private readonly Label _stateLabel = new Label { Location = new Point(100, 8), Size = new Size(80, 20) };
        private readonly Label _roomLabel = new Label { Location = new Point(8, 32), Size = new Size(260, 20) };

        public SocketStatusControl(SocketIOType socketType)
        {
            Size = new Size(280, 60);
            BorderStyle = BorderStyle.FixedSingle;
            // The bold font is built from the control's Font as it is at construction time.
            _nameLabel.Font = new Font(Font, FontStyle.Bold);
            _nameLabel.Text = TypeToText(socketType);
            Controls.Add(_nameLabel);
            Controls.Add(_stateLabel);
            Controls.Add(_roomLabel);
            // Starts in the disconnected, no-room state (red text and "-") until the first update
            // arrives.
            SetConnected(false);
            SetRoom(null);
        }

        /// <summary>
        /// Questionnaire and any value not listed share the default branch, so an unknown type
        /// shows the same name as Questionnaire.
        /// </summary>
        public static string TypeToText(SocketIOType socketType)
        {
            switch (socketType)
            {
                case SocketIOType.ClickDesk:
                    return "클릭데스크";
                case SocketIOType.WebApp:
                    return "웹앱";
                case SocketIOType.Questionnaire:
                default:
                    return "문진표";
            }
        }

        public void SetConnected(bool connected)
        {
            _stateLabel.Text = connected ? "연결됨" : "연결 끊김";
            _stateLabel.ForeColor = connected ? Color.Green : Color.Red;
        }

        public void SetRoom(string room)
        {
            // Null and empty both display "-".
            _roomLabel.Text = "룸: " + (string.IsNullOrEmpty(room) ? "-" : room);
        }
    }
}
