/*
 * Contracts the forms call into: MainForm routes its buttons and ping timer to IHsController, and
 * SettingsForm routes its save and close buttons to ISettingsController.
 */
using ClickSocketDaemon.Views;
using System.Threading.Tasks;

namespace ClickSocketDaemon.Controllers
{
    public interface IHsController
    {
        void SetView(IMainView view);
        Task SignIn();
        void Initialize();
        void Ping();
        void ShowSettings();
        void RouteToClickDeskWebSite();
    }

    public interface ISettingsController
    {
        void CloseForm();
        void Save();
    }
}
