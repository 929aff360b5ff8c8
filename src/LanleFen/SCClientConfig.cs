/*
 * Response for SC_CLIENT_CONFIG. OnData assigns the received config objects to ConfigManager's
 * Data and ExtData properties, in that order.
 */
using UnityEngine;

namespace LanleFen
{
    public class SCClientConfig : SCMessage
    {
        public ConfigManager.ConfigData configData;
        public ExtConfigData extConfigData;

        public override string GetEvent()
        {
            return Events.SC_CLIENT_CONFIG;
        }

        public override void OnData()
        {
            ConfigManager.Instance.Data = configData;
            ConfigManager.Instance.ExtData = extConfigData;
        }
    }
}
