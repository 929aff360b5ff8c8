using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The bones of a Spine avatar that other enemies can ride on, each with its number (sttBone).
    /// </summary>
    public class AvatarSpine : MonoBehaviour
    {
        [Serializable]
        public class SkeletonBone
        {
            public int sttBone;
            public Transform transformBone;
        }

        public List<SkeletonBone> lstSkeletonSpine = new List<SkeletonBone>();
    }
}
