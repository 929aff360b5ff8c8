/// <summary>
/// The global twin of SkyGameKit.Fu, for the scripts that call Fu without "using SkyGameKit;"
/// (a global name also wins over the using).
/// </summary>
public static class Fu
{
    public static bool TH(params int[] v)
    {
        return SkyGameKit.Fu.TH(v);
    }
}
