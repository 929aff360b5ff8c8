/*
 * Persists DateTime members in PlayerPrefs as a prefixed string holding the 64-bit value of
 * DateTime.ToBinary, and rebuilds them with DateTime.FromBinary. Reads accept the value with or
 * without the prefix.
 */
using System;
using UnityEngine;

namespace Assets.Plugins.EntityToPlayerPrefs.FieldHandlers
{
    public class DateTimeFieldHandler : PlayerPrefsFieldHandler
    {
        private const string ValuePrefix = "__dt.";

        public override object GetValue(string fieldKey)
        {
            var dateTime = GetDateTime(fieldKey);
            return dateTime;
        }

        private static DateTime GetDateTime(string fieldKey)
        {
            var value = PlayerPrefs.GetString(fieldKey);
            string cutLastUpdatePrefix;
            if (value.StartsWith(ValuePrefix))
            {
                cutLastUpdatePrefix = value.Substring(ValuePrefix.Length);
            }
            else
            {
                cutLastUpdatePrefix = value;
            }

            // An empty remainder, from a missing key or a stored prefix alone, yields
            // default(DateTime) instead of failing. Any other non-numeric text makes long.Parse
            // throw.
            var lastUpdate = string.IsNullOrEmpty(cutLastUpdatePrefix) ? default(DateTime) : DateTime.FromBinary(long.Parse(cutLastUpdatePrefix));
            return lastUpdate;
        }


        public override void SetValue(string fieldKey, DataMemberInfo dataMemberInfo, object entity)
        {
            SetDateTimeValue(fieldKey, dataMemberInfo.GetValue<DateTime>(entity));
        }

        private static void SetDateTimeValue(string fieldKey, DateTime dateTime)
        {
            // ToBinary keeps the DateTime's Kind, so a value read back through FromBinary has the
            // same Kind it was saved with.
            PlayerPrefs.SetString(fieldKey, ValuePrefix + dateTime.ToBinary());
        }
    }
}
