using MoreMountains.Tools;
using UnityEngine;
using Defines;

namespace LanleFen
{
    public class SCUpdateAccountRsp : SCMessage
    {
        public int sequence;

        public override string GetEvent()
        {
            return "sc_update_account_rsp";
        }

        public override void OnData()
        {
            // Drops the pending change tracked under this sequence number once its response
            // arrives.
            AccountManager.Instance.DictWhatChanged.RemoveExt(sequence);
        }
    }
}
