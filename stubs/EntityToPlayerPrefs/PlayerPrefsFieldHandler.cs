// Stand-in for the EntityToPlayerPrefs plug-in's PlayerPrefsFieldHandler, the base of its field handlers.
namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    /// <summary>
    /// Reads and writes one field type of an entity under a PlayerPrefs key.
    /// </summary>
    public abstract class PlayerPrefsFieldHandler
    {
        public abstract object GetValue(string fieldKey);

        public abstract void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity);
    }
}
