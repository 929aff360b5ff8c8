/*
 * Persists enum members as their name strings and parses them back into the enum type given to the
 * constructor.
 */
using System;
using UnityEngine;

namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    public class EnumFieldHandler : PlayerPrefsFieldHandler
    {
        private readonly Type _enumType;

        public EnumFieldHandler(Type enumType)
        {
            _enumType = enumType;
        }

        public override object GetValue(string fieldKey)
        {
            var enumName = PlayerPrefs.GetString(fieldKey);
            // Enum.Parse is case-sensitive here and throws on an empty string, so a missing key
            // fails. A flags value stored as "A, B" parses back to the combined value.
            var value = Enum.Parse(_enumType, enumName);
            return value;
        }

        public override void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity)
        {
            var value = dataMemberInfo.GetValue<Enum>(entity);
            // ToString writes the member name, or the number when no name matches, and Enum.Parse
            // accepts both forms.
            PlayerPrefs.SetString(fieldKey, value.ToString());
        }
    }
}
