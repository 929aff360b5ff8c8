// Stand-in for UnityEngine.Texture2D and TextureFormat (the Facebook avatar): nothing is loaded.
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10
    }

    public class Texture2D : Object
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
}
