/*
 * Acknowledgement for SC_UPDATE_ACCOUNT_RSP. OnData calls RemoveExt on AccountManager's
 * DictWhatChanged with the sequence number the response carries.
 */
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
            return Events.SC_UPDATE_ACCOUNT_RSP;
        }

        public override void OnData()
        {
            AccountManager.Instance.DictWhatChanged.RemoveExt(sequence);
        }
    }
}
