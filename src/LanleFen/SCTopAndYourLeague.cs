/*
 * Two leaderboard responses. SCTopLeague casts its int type back to LeaderboardType and passes it,
 * myRank and the LeaderData list to FakeLeaderboardHandler.ConvertTopLeague. SCYourLeague passes
 * its cast type and list to ConvertYourLeague.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace LanleFen
{
    public class SCTopLeague : SCMessage
    {
        public int type;
        public int myRank;
        public int myRankChange;
        public List<LeaderData> data;

        public override string GetEvent()
        {
            return ExtEvents.SC_TOP_LEAGUE;
        }

        public override void OnData()
        {
            // The cast reverses the (int) cast made in CSTopLeague.
            FakeLeaderboardHandler.Instance.ConvertTopLeague((LeaderboardType) type, myRank, data);
        }
    }

    public class SCYourLeague : SCMessage
    {
        public int type;
        public List<LeaderData> data;

        public override string GetEvent()
        {
            return ExtEvents.SC_YOUR_LEAGUE;
        }

        public override void OnData()
        {
            FakeLeaderboardHandler.Instance.ConvertYourLeague((LeaderboardType) type , data);
        }
    }
}
