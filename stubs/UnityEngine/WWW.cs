// Stand-in for the engine's WWW download (the Facebook avatar and the support mail link). There is
// no network: a download ends at once with an error and no bytes, so no image is loaded.
using System;
using System.Net;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url;

        public WWW(string url)
        {
            this.url = url;
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return "Cannot connect to destination host"; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        /// <summary>Nothing was downloaded, so the texture is left as it is.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
        }

        /// <summary>Encodes for a URL, a space as '+'.</summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }
}
