/*
 * Reads and writes int members through PlayerPrefs' own int storage, with no prefix, and a missing
 * key reads as 0.
 */
using UnityEngine;

namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    public class IntFieldHandler : PlayerPrefsFieldHandler
    {
        public override object GetValue(string fieldKey)
        {
            var value = PlayerPrefs.GetInt(fieldKey);
            return value;
        }

        public override void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity)
        {
            // GetValue<int> unboxes, so the member must be declared int; a long or short member
            // throws here.
            PlayerPrefs.SetInt(fieldKey, dataMemberInfo.GetValue<int>(entity));
        }
    }
}
