using System.Configuration;

namespace ClickSocketDaemon.Constants
{
    /// <summary> HS 계정 API 주소 (App.config HsApiBaseUrl 기준) </summary>
    public static class UrlPaths
    {
        private static string HsApiBaseUrl => (ConfigurationManager.AppSettings["HsApiBaseUrl"] ?? "").TrimEnd('/');

        public static string SIGNIN_URL => HsApiBaseUrl + "/auth/signin";

        public static string READING_URL(string id) => HsApiBaseUrl + $"/users/{id}/settings/reading";
    }
}
