// Stand-in for the Unity engine: WWWForm and UnityEngine.Networking over .NET's HttpClient.
// The default handler follows the http_proxy setting. A coroutine that yields the request
// blocks on it (up to 15 s real time) in the next frame, so results arrive at a fixed frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public WWWForm() { }

        public void AddField(string fieldName, string value, Encoding e)
        {
            fields.Add(Escape(fieldName, e) + "=" + Escape(value, e));
        }

        /// <summary>The form as application/x-www-form-urlencoded bytes.</summary>
        public byte[] data { get { return Encoding.ASCII.GetBytes(string.Join("&", fields)); } }

        static string Escape(string s, Encoding e)
        {
            var sb = new StringBuilder();
            foreach (byte b in (e ?? Encoding.UTF8).GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.~".IndexOf(c) >= 0) sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal DownloadHandler() { }
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal readonly UnityWebRequest request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        internal override void Complete() { request.Finish(); }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        const int WaitMilliseconds = 15000;

        string url, method, contentType;
        byte[] body;
        Task<Tuple<int, string, string>> task;
        bool finished, networkError, httpError;
        string m_error;
        readonly DownloadHandler handler = new DownloadHandler();

        UnityWebRequest() { }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri, method = "GET" }; }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest
            {
                url = uri, method = "POST", body = formData.data, contentType = "application/x-www-form-urlencoded"
            };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Unity throws an InvalidOperationException when a request is sent a second time; this
            // stub starts the send only once and returns a fresh operation that finishes on the
            // same task.
            if (task == null) task = Task.Run(Send);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task<Tuple<int, string, string>> Send()
        {
            var req = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null)
            {
                req.Content = new ByteArrayContent(body);
                req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            }
            using (var resp = await client.SendAsync(req).ConfigureAwait(false))
            {
                string text = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
                return Tuple.Create((int)resp.StatusCode, resp.ReasonPhrase ?? "", text);
            }
        }

        internal void Finish()
        {
            if (finished || task == null) return;
            finished = true;
            try
            {
                // This time limit exists only in the stub: Unity's UnityWebRequest waits with no
                // timeout unless its timeout property is set, while here a reply slower than 15 s
                // of real time is given up and reported as the network error "Request timeout".
                if (!task.Wait(WaitMilliseconds)) { networkError = true; m_error = "Request timeout"; return; }
                var r = task.Result;
                handler.text = r.Item3;
                if (r.Item1 >= 400) { httpError = true; m_error = "HTTP/1.1 " + r.Item1 + " " + r.Item2; }
            }
            catch (AggregateException e)
            {
                networkError = true;
                m_error = e.GetBaseException().Message;
            }
        }

        public bool isNetworkError { get { return networkError; } }
        public bool isHttpError { get { return httpError; } }
        public string error { get { return m_error; } }
        public DownloadHandler downloadHandler { get { return handler; } }
    }
}
