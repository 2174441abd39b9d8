// Stand-in for the Unity engine (UnityEngine): a download. file:// URLs read the file at once,
// http:// and https:// URLs are fetched with HttpClient in a background task.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        readonly string m_url;
        readonly bool m_cached;
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        volatile bool m_done;
        volatile float m_progress;
        string m_error;
        byte[] m_bytes;
        AssetBundle m_bundle;

        public WWW(string url) : this(url, false) { }

        WWW(string url, bool cached)
        {
            m_url = url;
            m_cached = cached;
            string target = url ?? "";
            if (target.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(Uri.UnescapeDataString(target.Substring(7)));
            else if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                Task.Run(() => Download(target, m_cancel.Token));
            else Finish(null, "Malformed URL: " + url);
        }

        /// <summary>Downloads like new WWW(url); the stand-in keeps no cache, so every call downloads.
        /// As in Unity, the result is read through assetBundle only.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : m_progress; } }

        /// <summary>Null on success; "Couldn't open file ...", "Could not resolve host: ...", the HTTP
        /// status ("404 Not Found") or the transport's message on failure.</summary>
        public string error { get { return m_done ? m_error : null; } }

        public byte[] bytes
        {
            get
            {
                if (m_cached)
                {
                    Debug.LogError("WWWCached data can only be accessed using the assetBundle property!");
                    return null;
                }
                return m_done && m_bytes != null ? m_bytes : new byte[0];
            }
        }

        /// <summary>A bundle holding the downloaded bytes (the same one on each read), or null with an
        /// error logged when the download is unfinished, failed or brought no bytes.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_bundle != null) return m_bundle;
                if (!m_done || m_bytes == null || m_bytes.Length == 0)
                {
                    Debug.LogError("The asset bundle '" + m_url + "' can't be loaded: "
                        + (!m_done ? "the download is not finished" : m_error ?? "no data was downloaded") + ".");
                    return null;
                }
                m_bundle = new AssetBundle(m_url, m_bytes);
                return m_bundle;
            }
        }

        /// <summary>Stops a running download (it ends with an error) and releases the data.</summary>
        public void Dispose()
        {
            if (!m_done)
            {
                m_cancel.Cancel();
                Finish(null, "The download was disposed.");
            }
            m_bytes = null;
        }

        void ReadFile(string path)
        {
            try { Finish(File.ReadAllBytes(path), null); }
            catch (Exception) { Finish(null, "Couldn't open file " + path); }
        }

        async Task Download(string target, CancellationToken cancel)
        {
            try
            {
                using (HttpResponseMessage response = await s_http.GetAsync(target, HttpCompletionOption.ResponseHeadersRead, cancel))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Finish(null, (int)response.StatusCode + " " + response.ReasonPhrase);
                        return;
                    }
                    long? total = response.Content.Headers.ContentLength;
                    using (Stream body = await response.Content.ReadAsStreamAsync(cancel))
                    using (MemoryStream data = new MemoryStream())
                    {
                        byte[] buffer = new byte[81920];
                        int n;
                        while ((n = await body.ReadAsync(buffer, 0, buffer.Length, cancel)) > 0)
                        {
                            data.Write(buffer, 0, n);
                            if (total > 0) m_progress = Math.Min(0.99f, (float)data.Length / total.Value);
                        }
                        Finish(data.ToArray(), null);
                    }
                }
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested) { }
            catch (OperationCanceledException) { Finish(null, "Timeout was reached"); }
            catch (HttpRequestException e)
            {
                SocketException socket = e.InnerException as SocketException;
                if (socket != null && (socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain || socket.SocketErrorCode == SocketError.NoData))
                    Finish(null, "Could not resolve host: " + new Uri(target).Host);
                else if (socket != null && socket.SocketErrorCode == SocketError.ConnectionRefused)
                    Finish(null, "Failed to connect to " + new Uri(target).Authority + ": Connection refused");
                else Finish(null, e.Message);
            }
            catch (Exception e) { Finish(null, e.Message); }
        }

        void Finish(byte[] data, string error)
        {
            lock (m_cancel)
            {
                if (m_done) return;
                m_bytes = data;
                m_error = error;
                m_done = true;
            }
        }
    }
}
