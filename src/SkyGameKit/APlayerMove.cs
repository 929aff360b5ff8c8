/*
 * Every assignment to LockMove fires onLockMoveChange, even one that leaves the value unchanged;
 * the empty default action lets it fire without a null check.
 */
using System;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The player's movement; setting LockMove raises onLockMoveChange.
    /// </summary>
    public abstract class APlayerMove : MonoBehaviour
    {
        public Action onLockMoveChange = () => { };

        private bool lockMove;

        public bool LockMove
        {
            get
            {
                return lockMove;
            }
            set
            {
                lockMove = value;
                onLockMoveChange();
            }
        }
    }
}
