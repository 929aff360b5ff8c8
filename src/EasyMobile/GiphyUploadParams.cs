/*
 * Bundles Giphy upload inputs: image path or URL, tags, post URL, visibility.
 */
namespace EasyMobile
{
    public struct GiphyUploadParams
    {
        public string localImagePath;
        public string sourceImageUrl;
        public string tags;
        public string sourcePostUrl;
        public bool isHidden;
    }
}
