/*
 * A fixed-size modal dialog for the account ID and password, with no logic of its own. Id and Pw
 * read and write the text boxes directly, so the controller fills and collects them through
 * ISettingsView. The Save and Close buttons only forward to the controller passed in, and the
 * router later gives that controller this form through SetView. Close itself is inherited from
 * Form and satisfies ISettingsView.Close.
 */
using ClickSocketDaemon.Controllers;
using System.Drawing;
using System.Windows.Forms;

namespace ClickSocketDaemon.Views
{
    /// <summary> 설정 화면: HS 계정 ID / PW </summary>
    public class SettingsForm : Form, ISettingsView
    {
        private readonly TextBox _idBox = new TextBox { Location = new Point(60, 16), Size = new Size(200, 22) };
        /// <summary>
        /// UseSystemPasswordChar masks the password on screen only; Pw still returns the plain
        /// text.
        /// </summary>
        private readonly TextBox _pwBox = new TextBox { Location = new Point(60, 48), Size = new Size(200, 22), UseSystemPasswordChar = true };

        public string Id
        {
            get => _idBox.Text;
            set => _idBox.Text = value;
        }

        public string Pw
        {
            get => _pwBox.Text;
            set => _pwBox.Text = value;
        }

        /// <summary>
        /// The button handlers capture the controller here; the controller's reference to this view
        /// is set separately after construction.
        /// </summary>
        public SettingsForm(ISettingsController controller)
        {
            Text = "설정";
            ClientSize = new Size(280, 124);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            var saveButton = new Button { Location = new Point(96, 84), Size = new Size(80, 28), Text = "저장" };
            var closeButton = new Button { Location = new Point(180, 84), Size = new Size(80, 28), Text = "닫기" };
            saveButton.Click += (s, e) => controller.Save();
            closeButton.Click += (s, e) => controller.CloseForm();

            Controls.Add(new Label { Location = new Point(12, 19), Size = new Size(44, 20), Text = "ID" });
            Controls.Add(_idBox);
            Controls.Add(new Label { Location = new Point(12, 51), Size = new Size(44, 20), Text = "PW" });
            Controls.Add(_pwBox);
            Controls.Add(saveButton);
            Controls.Add(closeButton);
            // Enter clicks Save and Esc clicks Close, so keyboard use goes through the same
            // controller calls as the buttons.
            AcceptButton = saveButton;
            CancelButton = closeButton;
        }
    }
}
