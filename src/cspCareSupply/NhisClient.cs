/*
 * Sends JSON POSTs to the health-insurance lookup service. PostAsync returns the success flag with
 * the body and throws only when the service cannot be reached. PostOrThrowAsync turns a failure
 * into an exception carrying ErrorMessage's text. Deserialize maps a success body onto a type that
 * has defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace cspCareSupply
{
    // 건강보험 조회 서비스(자격조회, 모바일 건강보험증 QR, 건강검진 대상) 호출 - 주소: AppSettings["NhisServiceUrl"]
    internal static class NhisClient
    {
        // 호출 측(CallMethodAnotherThread)이 10초가 지나면 프로세스를 종료하므로 그 전에 끝낸다.
        private static readonly HttpClient _client = new HttpClient() { Timeout = TimeSpan.FromSeconds(8) };

        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };

        internal static async Task<(bool ok, string body)> PostAsync(string path, object body)
        {
            // A missing setting becomes "", and TrimEnd lets a base address ending in "/" join
            // "/qr" with one slash.
            var url = (ConfigurationManager.AppSettings["NhisServiceUrl"] ?? "").TrimEnd('/') + path;
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            try
            {
                // ConfigureAwait(false) matters because clsCareSupply blocks on these calls with
                // GetAwaiter().GetResult(), and resuming on a captured context could deadlock. A
                // non-success status does not throw here.
                using (var res = await _client.PostAsync(url, content).ConfigureAwait(false))
                {
                    return (res.IsSuccessStatusCode, await res.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                throw new Exception("건강보험 조회 서비스에 연결할 수 없습니다.", e);
            }
        }

        /// <summary> 성공이면 본문을 T 로, 실패면 errorMessage 로 예외 </summary>
        internal static async Task<T> PostOrThrowAsync<T>(string path, object body) where T : new()
        {
            var (ok, text) = await PostAsync(path, body).ConfigureAwait(false);
            if (!ok)
            {
                throw new Exception(ErrorMessage(text));
            }
            return Deserialize<T>(text);
        }

        /// <summary> 오류 응답 본문의 errorMessage </summary>
        internal static string ErrorMessage(string body)
        {
            string message = null;
            try
            {
                // A non-JSON or empty body throws JsonReaderException, which is caught here. A
                // missing errorMessage key gives null. Either way the default text is used.
                message = JObject.Parse(body).Value<string>("errorMessage");
            }
            catch (JsonException)
            {
            }
            return string.IsNullOrEmpty(message) ? "건강보험 조회에 실패했습니다." : message;
        }

        internal static T Deserialize<T>(string body) where T : new()
        {
            // Ignoring nulls keeps initializers such as "" in place. A body of null is replaced by
            // a new T, so callers never get null.
            return JsonConvert.DeserializeObject<T>(body, _jsonSettings) ?? new T();
        }
    }
}
