// Stand-in for UnityEngine.Animator and AnimatorStateInfo; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The animator keeps the name of the state it was last told to play; Rebind returns it to the
    // default state (none, as there is no controller here).
    public class Animator : Behaviour
    {
        private string stateName = "";

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            this.stateName = stateName ?? "";
        }

        public void Rebind()
        {
            stateName = "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }

        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        // Matches the state's name, alone or behind its layer ("Base Layer.Idle").
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(stateName) || name == null) return false;
            return name == stateName || name.EndsWith("." + stateName, StringComparison.Ordinal);
        }
    }
}
