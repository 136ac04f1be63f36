/*
 * Holds the signed-in HsUser in memory; SetUser replaces it and User returns it, null until first
 * set.
 */
using ClickSocketDaemon.Models;

namespace ClickSocketDaemon.Services
{
    public class HsUserService : IHsUserService
    {
        private HsUser _user;

        public HsUser User
        {
            get { return _user; }
        }

        public HsUserService()
        {
        }

        public void SetUser(HsUser user)
        {
            _user = user;
        }
    }
}
