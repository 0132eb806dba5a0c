// Stand-in for Unity's WWW and WWWForm, doing the real work: file:// urls are read from disk,
// http(s) urls are fetched by HttpClient (GET, or POST of a form) in the background, through the machine's proxy setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW : CustomYieldInstruction
    {
        long downloaded, total = -1;
        byte[] result = new byte[0];
        string failure;
        volatile bool done;

        public string url { get; }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                ReadFile();
            else
                Task.Run(() => Fetch(form));
        }

        public bool isDone => done;
        public override bool keepWaiting => !done;
        public float progress => done ? 1 : total > 0 ? (float)Interlocked.Read(ref downloaded) / total : 0;
        public int bytesDownloaded => (int)Interlocked.Read(ref downloaded);
        public string error => done ? failure : null;
        /// <summary>
        /// Before the download ends this gives an empty array, where Unity's WWW refuses the read
        /// with an error.
        /// </summary>
        public byte[] bytes => done ? result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        void ReadFile()
        {
            // "file:///" + an absolute path gives extra slashes: keep one (and none before a drive letter).
            string path = Uri.UnescapeDataString(url.Substring("file://".Length));
            path = "/" + path.TrimStart('/');
            if (path.Length > 2 && path[2] == ':')
                path = path.Substring(1);
            try
            {
                result = File.ReadAllBytes(path);
                downloaded = result.Length;
            }
            catch (Exception)
            {
                failure = "Couldn't open file " + path;
            }
            done = true;
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null)
                    request.Content = new FormUrlEncodedContent(form.fields);
                using (HttpClient client = ClientFor(request.RequestUri))
                using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    total = response.Content.Headers.ContentLength ?? -1;
                    var received = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        var buffer = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            received.Write(buffer, 0, n);
                            Interlocked.Add(ref downloaded, n);
                        }
                    }
                    result = received.ToArray(); // an error status keeps its page, as in Unity
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
            }
            done = true;
        }

        // The proxy setting (http_proxy / https_proxy, as the machine gives it) is read for each request; local hosts go direct.
        static HttpClient ClientFor(Uri uri)
        {
            string proxy = Environment.GetEnvironmentVariable(uri.Scheme + "_proxy") ??
                Environment.GetEnvironmentVariable(uri.Scheme.ToUpperInvariant() + "_PROXY");
            bool useProxy = !string.IsNullOrEmpty(proxy);
            return new HttpClient(new HttpClientHandler { UseProxy = useProxy, Proxy = useProxy ? new WebProxy(proxy, true) : null });
        }
    }
}

// An empty namespace is not seen from another assembly: this one internal type makes `using UnityEngine.Networking` resolve.
namespace UnityEngine.Networking
{
    static class NamespaceMarker { }
}
