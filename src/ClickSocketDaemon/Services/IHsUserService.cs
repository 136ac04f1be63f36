/*
 * Contract for holding the current signed-in user, set after sign-in returns.
 */
using ClickSocketDaemon.Models;

namespace ClickSocketDaemon.Services
{
    public interface IHsUserService
    {
        HsUser User { get; }

        void SetUser(HsUser user);
    }
}
