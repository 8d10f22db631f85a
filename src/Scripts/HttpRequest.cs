using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace Launcher.Scripts
{
    public static class HttpRequest
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Where PostJsonAsync sends the launcher's log entries.
        /// </summary>
        public static string LogUrl { get; set; } = "https://updates.example/gameservice/log.php";

        /// <summary>
        /// GETs the address and returns the body; a status that is not success throws.
        /// </summary>
        public static async Task<string> FetchUrlAsync(string url)
        {
            using (HttpResponseMessage response = await Client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }

        /// <summary>
        /// POSTs the data as one JSON object to LogUrl. A failure stays inside the returned task.
        /// </summary>
        public static async Task PostJsonAsync(Dictionary<string, string> data)
        {
            using (var content = new StringContent(JsonMapper.ToJson(data), Encoding.UTF8, "application/json"))
            using (HttpResponseMessage response = await Client.PostAsync(LogUrl, content))
            {
            }
        }
    }
}
