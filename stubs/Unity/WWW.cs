// Stand-in for UnityEngine.WWW; not the real one: reads a file path, a file:// URL or an http(s) URL (on a task); its texture only knows a PNG's size.
using System;
using System.IO;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<(byte[] data, string error)> load;
        Texture2D loaded;

        public WWW(string url)
        {
            this.url = url;
            bool web = url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
            load = web ? Task.Run(() => Fetch(url)) : Task.FromResult(Read(url ?? ""));
        }

        public string url { get; }

        public bool isDone => load.IsCompleted;

        public override bool keepWaiting => !isDone;

        // Why it failed: the file could not be read, the server said no, or the data is not a PNG.
        public string error
        {
            get
            {
                if (!isDone || load.Result.error != null)
                    return isDone ? load.Result.error : null;
                return PngSize(load.Result.data, out _, out _) ? null : "Not a PNG image: " + url;
            }
        }

        // The PNG's width and height (from its IHDR); 8x8 when it cannot be read, as Unity gives a small placeholder.
        public Texture2D texture
        {
            get
            {
                if (isDone && loaded is null)
                    loaded = PngSize(load.Result.data, out int w, out int h) ? new Texture2D(w, h) { name = url } : new Texture2D(8, 8) { name = url };
                return loaded;
            }
        }

        // The data is held only by the finished task, so there is nothing native to release.
        public void Dispose()
        {
        }

        static (byte[], string) Read(string url)
        {
            string path = url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                path = Uri.TryCreate(path, UriKind.Absolute, out Uri uri) ? uri.LocalPath : path.Substring(7);
            else if (path.Contains("://"))
                return (null, "Unsupported protocol: " + url);
            try
            {
                return (File.ReadAllBytes(path), null);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return (null, "Couldn't open file " + path);
            }
        }

        static (byte[], string) Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    byte[] data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    return response.IsSuccessStatusCode ? (data, null) : (data, (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (null, e.GetBaseException().Message);
            }
        }

        static bool PngSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            if (d == null || d.Length < 24 || !d.Take(8).SequenceEqual(signature) || d[12] != 'I' || d[13] != 'H' || d[14] != 'D' || d[15] != 'R')
                return false;
            width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
            height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
            return true;
        }
    }
}
