// Stand-in for UnityEngine.WWW and WWWForm: file:// URLs and plain paths are read from disk; http(s) is fetched only from
// 127.0.0.1/localhost (on a worker thread; isDone when it ends); any other host fails with error "unreachable" (no network here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Uri u;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out u) || !(u.IsLoopback)) { Finish(null, "unreachable"); return; }
                Task.Run(() =>
                {
                    try
                    {
                        var r = form == null ? s_Http.GetAsync(u).Result : s_Http.PostAsync(u, new ByteArrayContent(form.data)).Result;
                        var b = r.Content.ReadAsByteArrayAsync().Result;
                        Finish(b, r.IsSuccessStatusCode ? null : ((int)r.StatusCode) + " " + r.ReasonPhrase);
                    }
                    catch (Exception e) { Finish(null, (e.InnerException ?? e).Message); }
                });
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
            if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
            try { Finish(File.ReadAllBytes(path), null); }
            catch (Exception e) { Finish(null, e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message); }
        }
        void Finish(byte[] bytes, string error) { m_Bytes = bytes ?? new byte[0]; m_Error = error; m_Done = true; }

        public string url { get; }
        public bool isDone => m_Done;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Bytes;
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public override bool keepWaiting => !m_Done;
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in m_Fields) sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
    }
}
