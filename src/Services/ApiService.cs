using App2.Helpers;
using App2.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace App2.Services
{
    /// <summary>
    /// What a push notification names, read from the API at Aplicativo.URLApi; null when the API
    /// does not answer with a success.
    /// </summary>
    public static class ApiService
    {
        public static Task<Video> GetVideo(int id) => Get<Video>("video/" + id);

        public static Task<Story> GetStory(int id) => Get<Story>("story/" + id);

        public static Task<Note> GetNote(int id) => Get<Note>("note/" + id);

        static async Task<T> Get<T>(string path) where T : class
        {
            var url = new Uri(Aplicativo.URLApi + "/" + path);

            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode)
                    return null;

                string content = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(content);
            }
        }
    }
}
