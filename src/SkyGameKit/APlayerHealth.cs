using System;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The player's health: each change of CurrentHP raises onCurrentHPChange with the change
    /// (negative for damage).
    /// </summary>
    public abstract class APlayerHealth : MonoBehaviour
    {
        public int maxHP;
        public bool playerCanTakeDamage;
        public Action<int> onCurrentHPChange = change => { };

        private int currentHP;

        public int CurrentHP
        {
            get
            {
                return currentHP;
            }
            set
            {
                int change = value - currentHP;
                currentHP = value;
                onCurrentHPChange(change);
            }
        }

        public abstract void Respawn();
    }
}
