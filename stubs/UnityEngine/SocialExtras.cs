// Stand-in for the engine's WWW download, Texture2D and uGUI RawImage (the Facebook avatar and the
// support mail link). There is no network: a download ends at once with an error and no bytes, so
// no image is loaded.
using System;
using System.Net;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10
    }

    public partial class Texture2D : Object
    {
        public int width;
        public int height;
        public TextureFormat format;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }
    }

    public partial class WWW : CustomYieldInstruction, IDisposable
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

namespace UnityEngine.UI
{
    public partial class RawImage : MaskableGraphic
    {
        public Texture2D texture;
    }
}
