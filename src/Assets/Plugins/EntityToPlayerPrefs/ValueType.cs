/*
 * Holds the value kinds the EntityToPlayerPrefs plugin distinguishes: string, integer and float.
 */
namespace Assets.Plugins.EntityToPlayerPrefs
{
    public enum ValueType {
        String, Int, Float
    }
}
