/*
 * Adds IsGenericList, which is true only for List<T> itself, not for derived classes or other
 * collections.
 */
namespace LanleFen
{
    public static class Extension
    {
        public static bool IsGenericList(this System.Type oType)
        {
            return oType.IsGenericType && oType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>);
        }
    }
}
