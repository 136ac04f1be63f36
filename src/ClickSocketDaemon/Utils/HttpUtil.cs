/*
 * Sends JSON POSTs and plain GETs, and merges query parameters into a URL.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text;
using System.Web;
using System;

namespace ClickSocketDaemon.Utils
{
    public class HttpUtil
    {
        /// <summary>
        /// Serializes the body with Newtonsoft as UTF-8 application/json. An HttpClient is created
        /// and disposed on each call, and the response is returned for the caller to read and
        /// dispose.
        /// </summary>
        public static async Task<HttpResponseMessage> PostAsync<T>(string uri, T body) where T : class
        {
            using var client = new HttpClient();
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return await client.PostAsync(uri, content);
        }

        public static async Task<HttpResponseMessage> GetAsync(string uri)
        {
            using var client = new HttpClient();
            return await client.GetAsync(uri);
        }

        /// <summary>
        /// Keeps any query already in baseUrl and overwrites keys that also appear in queryParams.
        /// For example, base ?a=1&amp;b=2 with a=9 gives a=9&amp;b=2. The collection's ToString
        /// URL-encodes the values.
        /// </summary>
        public static string BuildUrlWithQueryString(string baseUrl, NameValueCollection queryParams)
        {
            UriBuilder builder = new UriBuilder(baseUrl);
            var query = HttpUtility.ParseQueryString(builder.Query);

            foreach (string key in queryParams)
            {
                query[key] = queryParams[key];
            }

            builder.Query = query.ToString();
            return builder.ToString();
        }
    }
}
