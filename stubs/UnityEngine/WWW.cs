// Stand-in for the Unity engine's WWW and WWWForm, over real HTTP.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }

    public class WWW
    {
        private static HttpClient client = new HttpClient();
        private Task<string> task;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            task = Load(form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
        }

        private static async Task<string> Load(Task<HttpResponseMessage> request)
        {
            var response = await request;
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone => task.IsCompleted;
        public string error => task.IsFaulted ? task.Exception.InnerException.Message : null;
        public string text => task.IsCompletedSuccessfully ? task.Result : "";

        /// <summary>
        /// Does nothing here, unlike Unity, where Dispose aborts an unfinished request and frees
        /// its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
