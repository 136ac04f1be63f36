/*
 * Opens the settings dialog modally. It builds a SettingsController and its form, gives the
 * controller the view and the save callback, initializes it, then blocks in ShowDialog until the
 * form closes and is disposed.
 */
using ClickSocketDaemon.Controllers;
using ClickSocketDaemon.Views;
using System;

namespace ClickSocketDaemon.Router
{
    public interface IRouter
    {
        void ShowSettings(Action onSaved);
    }

    /// <summary> 화면 전환 (설정 창) </summary>
    public class Router : IRouter
    {
        public void ShowSettings(Action onSaved)
        {
            var controller = new SettingsController();
            using (var form = new SettingsForm(controller))
            {
                controller.SetView(form);
                controller.SetSavedAction(onSaved);
                controller.Initialize();
                form.ShowDialog();
            }
        }
    }
}
