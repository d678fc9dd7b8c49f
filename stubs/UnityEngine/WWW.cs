// Stand-in for UnityEngine.WWW and WWWForm: files and file:// URLs read from disk, http(s) through HttpClient (completed when constructed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data {
            get {
                var sb = new StringBuilder();
                foreach (var kv in fields) {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        byte[] data = new byte[0];
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            this.url = url;
            Fetch(url, postData, headers);
        }

        void Fetch(string u, byte[] postData, Dictionary<string, string> reqHeaders) {
            try {
                if (u != null && (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase))) {
                    var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, u);
                    if (postData != null) req.Content = new ByteArrayContent(postData);
                    if (reqHeaders != null)
                        foreach (var kv in reqHeaders)
                            if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
                                req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    using (var resp = http.SendAsync(req).GetAwaiter().GetResult()) {
                        data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        foreach (var h in resp.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                } else {
                    string path = LocalPath(u);
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else error = "Couldn't open file " + path;
                }
            } catch (Exception e) {
                var inner = e;
                while (inner.InnerException != null) inner = inner.InnerException;
                error = inner.Message;
                data = new byte[0];
            }
        }

        static string LocalPath(string u) {
            if (u == null) return "";
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
                string p = Uri.UnescapeDataString(u.Substring(7));
                // file:///C:/x on Windows
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                return p;
            }
            return u;
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public float uploadProgress { get { return 1f; } }
        public int bytesDownloaded { get { return data.Length; } }
        public override bool keepWaiting { get { return false; } }
        public Dictionary<string, string> responseHeaders { get { return headers; } }

        public byte[] bytes { get { return data; } }
        public string text {
            get {
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
        }
        public Texture2D texture {
            get {
                var t = new Texture2D(2, 2);
                t.LoadImage(data);
                return t;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(data); }
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s)) {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }
    }
}
