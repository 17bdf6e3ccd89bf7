// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP GET, or a POST of the form's fields,
// through .NET's HttpClient. A coroutine that yields it resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        /// <summary>
        /// A repeated field name replaces the earlier value here; Unity's WWWForm sends both.
        /// </summary>
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
        readonly Task task;

        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;

        public WWW(string url, WWWForm form = null)
        {
            if (!url.Contains("://")) url = "http://" + url;
            task = Fetch(url, form);
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                var reply = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                bytes = await reply.Content.ReadAsByteArrayAsync();
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
