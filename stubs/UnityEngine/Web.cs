// Stand-in declarations for the Unity engine's web loading, which UniRx's bridge names and no
// script calls (Unity can't be had here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        /// <summary>
        /// These constructors ignore their arguments and fetch nothing, unlike Unity, where a new
        /// WWW starts the request.
        /// </summary>
        public WWW(string url) { }
        public WWW(string url, WWWForm form) { }
        public WWW(string url, byte[] postData) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0) => null;
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash128, uint crc = 0) => null;
        public bool isDone => true;
        public float progress => 1;
        public string error, text;
        public byte[] bytes;
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        public AssetBundle assetBundle;
        public void Dispose() { }
    }
    public class WWWForm
    {
        public Dictionary<string, string> headers = new Dictionary<string, string>();
        public byte[] data;
    }
    public class AssetBundle : Object { }
}
