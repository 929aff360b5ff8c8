namespace SkyGameKit
{
    /// <summary>
    /// Small helpers shared by the game's scripts.
    /// </summary>
    public static class Fu
    {
        /// <summary>
        /// True when v[0] equals one of the values after it; e.g. TH(4, 0, 2, 4) is true.
        /// </summary>
        public static bool TH(params int[] v)
        {
            for (int i = 1; i < v.Length; i++)
            {
                if (v[0] == v[i]) return true;
            }
            return false;
        }
    }
}
