/*
 * Names zlib options: compression direction, strategy, flush kind, internal block states, deflate
 * flavors, and a stream-flavor enum with explicit values.
 */
namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Internal states that a block of work passes through while compressing.
    /// </summary>
    internal enum BlockState {
        NeedMore, BlockDone, FinishStarted, FinishDone
    }

    public enum CompressionMode {
        Compress, Decompress
    }

    public enum CompressionStrategy {
        Default, Filtered, HuffmanOnly
    }

    internal enum DeflateFlavor {
        Store, Fast, Slow
    }

    public enum FlushType {
        None, Partial, Sync, Full, Finish
    }

    internal enum ZlibStreamFlavor {
        /// <summary>
        /// These three values are explicit, so they do not follow the default numbering that starts
        /// at 0.
        /// </summary>
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
