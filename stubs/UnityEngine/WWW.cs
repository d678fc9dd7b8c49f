// Stand-in for UnityEngine.WWW: files and file:// URLs read from disk, http(s) through HttpClient (completed when constructed).
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        byte[] data = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            // The whole download or file read finishes inside the constructor, and keepWaiting is
            // fixed at false, so a yield on this object never waits; Unity's WWW downloads in the
            // background and completes later.
            Fetch(url);
        }

        void Fetch(string u)
        {
            try
            {
                if (u != null && (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                {
                    using (var resp = http.GetAsync(u).GetAwaiter().GetResult())
                    {
                        data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                else
                {
                    string path = LocalPath(u);
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else error = "Couldn't open file " + path;
                }
            }
            catch (Exception e)
            {
                var inner = e;
                while (inner.InnerException != null) inner = inner.InnerException;
                error = inner.Message;
                data = new byte[0];
            }
        }

        static string LocalPath(string u)
        {
            if (u == null) return "";
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string p = Uri.UnescapeDataString(u.Substring(7));
                // file:///C:/x on Windows
                if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);
                return p;
            }
            return u;
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public override bool keepWaiting { get { return false; } }

        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
        }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(data);
                return t;
            }
        }
        /// <summary>
        /// Disposing does nothing in this stub, while Unity's WWW releases its underlying request
        /// and any downloaded data.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
