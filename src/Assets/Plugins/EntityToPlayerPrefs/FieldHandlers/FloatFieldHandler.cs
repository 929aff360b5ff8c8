/*
 * Reads and writes float members through PlayerPrefs' own float storage, with no prefix, and a
 * missing key reads as 0.
 */
using UnityEngine;

namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    public class FloatFieldHandler : PlayerPrefsFieldHandler
    {
        public override object GetValue(string fieldKey)
        {
            var value = PlayerPrefs.GetFloat(fieldKey);
            return value;
        }

        public override void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity)
        {
            // GetValue<float> unboxes, so the member must be declared float; a double member
            // throws here.
            PlayerPrefs.SetFloat(fieldKey, dataMemberInfo.GetValue<float>(entity));
        }
    }
}
