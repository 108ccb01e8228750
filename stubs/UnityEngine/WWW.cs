// Stand-in for Unity's WWW (engine not available here): file:// is read from disk, http(s) fetched with System.Net.Http in the background; a coroutine waits until isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        byte[] data;
        string err;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://")) { Task.Run(() => Fetch(url)); return; }
            try
            {
                if (!url.StartsWith("file://")) throw new ArgumentException("unsupported URL");
                data = File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e) { err = e.Message; }
            done = true;
        }

        public void Dispose() { data = null; }

        async Task Fetch(string url)
        {
            try
            {
                HttpResponseMessage r = await http.GetAsync(url);
                data = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { err = e.Message; }
            done = true;
        }

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }

        // Pixels are not decoded: a blank texture, sized from a PNG header when there is one.
        public Texture2D texture
        {
            get
            {
                byte[] d = bytes;
                bool png = d.Length >= 24 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G';
                // JPEG data also gets 8x8 here, unlike Unity, which decodes JPEG as well as PNG
                // and sizes the texture to the image.
                return png ? new Texture2D(BigEndian(d, 16), BigEndian(d, 20)) : new Texture2D(8, 8);
            }
        }

        static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
    }
}
