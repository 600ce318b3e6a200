// Stand-in for the Unity engine: WWW does real HTTP (HttpWebRequest) on a worker thread and reads
// file:// URLs; asset bundles and async loads complete as the host runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW
    {
        readonly string m_url;
        volatile bool m_done;
        string m_error;
        byte[] m_bytes = new byte[0];
        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        AssetBundle m_bundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            m_url = url;
            // A local file is read at once; a web request runs on a worker thread.
            if (url.StartsWith("file://")) Fetch(postData, headers);
            else ThreadPool.QueueUserWorkItem(_ => Fetch(postData, headers));
        }

        /// <summary>
        /// The version is ignored and nothing is cached in this stub. Unity's call keeps downloaded
        /// bundles in a cache keyed by version and reuses them.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        /// <summary>
        /// In this stub, progress jumps straight from 0 to 1, while Unity reports fractional
        /// progress as the download advances.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get { return m_done ? m_headers : new Dictionary<string, string>(); } }

        public AssetBundle assetBundle
        {
            get { return m_bundle ?? (m_bundle = m_done && m_error == null ? AssetBundle.FromBytes(m_bytes) : null); }
        }

        /// <summary>
        /// The body is empty here, so the texture is left unchanged. Unity replaces the texture's
        /// contents with the downloaded image.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex) { }


        void Fetch(byte[] postData, Hashtable headers)
        {
            try
            {
                if (m_url.StartsWith("file://")) m_bytes = File.ReadAllBytes(LocalPath(m_url.Substring(7)));
                else Request(new Uri(m_url), postData, headers);
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure)
            {
                m_error = "couldn't connect to host";
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.Timeout)
            {
                m_error = "the operation timed out";
            }
            catch (Exception e)
            {
                if (m_error == null) m_error = e.Message;
            }
            m_done = true;
        }

        /// <summary>A relative file URL is read from beside the program.</summary>
        static string LocalPath(string path)
        {
            path = Uri.UnescapeDataString(path);
            return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        void Request(Uri uri, byte[] postData, Hashtable headers)
        {
            var req = (HttpWebRequest)WebRequest.Create(uri);
            req.Method = postData == null ? "GET" : "POST";
            if (headers != null)
            {
                foreach (DictionaryEntry h in headers)
                {
                    var name = h.Key.ToString();
                    var value = h.Value == null ? "" : h.Value.ToString();
                    switch (name.ToLowerInvariant())
                    {
                        case "content-type": req.ContentType = value; break;
                        case "referer": req.Referer = value; break;
                        case "connection": req.KeepAlive = value.Equals("keep-alive", StringComparison.OrdinalIgnoreCase); break;
                        case "content-length": break;
                        case "user-agent": req.UserAgent = value; break;
                        case "accept": req.Accept = value; break;
                        default: req.Headers[name] = value; break;
                    }
                }
            }
            if (postData != null)
            {
                req.ContentLength = postData.Length;
                using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
            }
            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e)
            {
                resp = e.Response as HttpWebResponse;
                if (resp == null) throw;
                // Worded as the framework's WebException, which the game reads.
                m_error = "The remote server returned an error: (" + (int)resp.StatusCode + ") " + resp.StatusDescription + ".";
            }
            using (resp)
            {
                foreach (string key in resp.Headers.AllKeys) m_headers[key.ToUpperInvariant()] = resp.Headers[key];
                m_headers["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.StatusDescription;
                using (var s = resp.GetResponseStream())
                using (var ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    m_bytes = ms.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// A bundle holds named assets; the stand-in's bundle files are text, one asset name a line,
    /// and loading an asset hands out a blank placeholder of the asked type.
    /// </summary>
    public class AssetBundle : Object
    {
        readonly HashSet<string> m_names = new HashSet<string>();

        internal static AssetBundle FromBytes(byte[] data)
        {
            var bundle = new AssetBundle();
            foreach (var line in Encoding.UTF8.GetString(data).Split('\n'))
                if (line.Trim().Length > 0) bundle.m_names.Add(line.Trim());
            return bundle;
        }

        public bool Contains(string name) { return m_names.Contains(name); }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return new AssetBundleRequest(Contains(name) ? Resources.Placeholder(type, name) : null);
        }

        public Object Load(string name, Type type) { return LoadAsync(name, type).asset; }

        /// <summary>
        /// The argument is ignored and only the name list is cleared. In Unity, passing true also
        /// destroys objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_names.Clear(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : 0f; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        readonly Object m_asset;
        internal AssetBundleRequest(Object asset) { m_asset = asset; m_done = true; }
        public Object asset { get { return m_asset; } }
    }

    /// <summary>Pings with the system's ICMP echo; time (whole milliseconds, rounded up) is -1 until a reply comes.</summary>
    public class Ping
    {
        volatile bool m_done;
        int m_time = -1;

        public Ping(string address)
        {
            this.ip = address;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    var reply = new System.Net.NetworkInformation.Ping().Send(address, 2000);
                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) m_time = (int)Math.Ceiling(watch.Elapsed.TotalMilliseconds);
                }
                catch (Exception) { }
                m_done = true;
            });
        }

        public string ip { get; private set; }
        public bool isDone { get { return m_done; } }
        public int time { get { return m_time; } }
    }
}
