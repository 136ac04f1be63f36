/*
 * Calls the web API through HttpUtil and turns JSON replies into models: FetchSignIn posts
 * credentials and returns the user, and FetchReadingSettings gets settings for the current user.
 * Each returns null for any status other than 200 OK and otherwise deserializes the body.
 * FetchReadingSettings reads the user id from the injected IHsUserService, so a User must already
 * be set there when it is called.
 */
using ClickSocketDaemon.Models;
using ClickSocketDaemon.Utils;
using Newtonsoft.Json;
using System.Net;
using System.Threading.Tasks;
using ClickSocketDaemon.Constants;

namespace ClickSocketDaemon.Services
{
    public class ApiService : IApiService
    {
        private readonly IHsUserService _hsUserService;

        public ApiService(IHsUserService hsUserService)
        {
            _hsUserService = hsUserService;
        }

        public async Task<HsUser> FetchSignIn(SignInDto dto)
        {
            var httpResponseMessage = await HttpUtil.PostAsync(UrlPaths.SIGNIN_URL, dto);

            if (httpResponseMessage.StatusCode == HttpStatusCode.OK)
            {
                string resBody = await httpResponseMessage.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<HsUser>(resBody);
            }

            return null;
        }

        public async Task<WebAppSettingsReadingDto> FetchReadingSettings()
        {
            // ConfigureAwait(false) lets the rest of this method run off the caller's
            // synchronization context.
            var httpResponseMessage = await HttpUtil.GetAsync(UrlPaths.READING_URL(_hsUserService.User.Id)).ConfigureAwait(false);

            if (httpResponseMessage.StatusCode == HttpStatusCode.OK)
            {
                string resBody = await httpResponseMessage.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<WebAppSettingsReadingDto>(resBody);
            }

            return null;
        }
    }

    /// <summary>
    /// Request body for sign-in; the JsonProperty attributes give the camelCase field names written
    /// to the JSON.
    /// </summary>
    public class SignInDto
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("withSettings")]
        public bool WithSettings { get; set; }
    }

    public class WebAppSettingsReadingDto
    {
        [JsonProperty("commonDays")]
        public int CommonDays { get; set; }

        [JsonProperty("gumsaDays")]
        public int GumsaDays { get; set; }
    }
}
