using ClickSocketDaemon.Views;
using System;
using System.Threading.Tasks;

namespace ClickSocketDaemon.Controllers
{
    public interface IHsController
    {
        void SetView(IMainView view);
        void LoadSettings();
        Task SignIn();
        void Initialize();
        void Ping();
        void ShowSettings();
        void RouteToClickDeskWebSite();
    }

    public interface ISettingsController
    {
        void SetView(ISettingsView view);
        void Initialize();
        void CloseForm();
        void Save();
        void SetSavedAction(Action onSaved);
    }
}
