/*
 * Stores bool members in PlayerPrefs as strings with a type prefix and reads them back. Writes
 * always add the prefix, while reads strip it when present and also accept a bare value before
 * parsing.
 */
using UnityEngine;

namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    public class BoolFieldHandler : PlayerPrefsFieldHandler
    {
        private const string ValuePrefix = "__bool.";

        public override object GetValue(string fieldKey)
        {
            return GetBool(fieldKey);
        }

        private static bool GetBool(string fieldKey)
        {
            var value = PlayerPrefs.GetString(fieldKey);
            string boolString;
            if (value.StartsWith(ValuePrefix))
            {
                boolString = value.Substring(ValuePrefix.Length);
            }
            else
            {
                boolString = value;
            }

            // bool.Parse ignores case, so "True" and "false" both parse. A missing key reads as
            // the empty string from GetString, and bool.Parse then throws FormatException.
            var boolValue = bool.Parse(boolString);
            return boolValue;
        }


        public override void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity)
        {
            SetBoolValue(fieldKey, dataMemberInfo.GetValue<bool>(entity));
        }

        private static void SetBoolValue(string fieldKey, bool boolValue)
        {
            // String concatenation calls bool.ToString, so the stored text is for example
            // "__bool.True".
            PlayerPrefs.SetString(fieldKey, ValuePrefix + boolValue);
        }
    }

}
