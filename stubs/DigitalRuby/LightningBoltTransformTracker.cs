// Stand-in for the Lightning Bolt asset (DigitalRuby.ThunderAndLightning): a tracker that keeps a
// bolt's start and end on two transforms, and the bolt script it drives. Nothing is drawn: a trigger
// only marks the bolt as showing for its duration on the frame loop.
using UnityEngine;

namespace DigitalRuby.ThunderAndLightning
{
    public class LightningBoltPrefabScript : MonoBehaviour
    {
        public GameObject Source;
        public GameObject Destination;

        /// <summary>Frame time until which the last triggered bolt shows.</summary>
        public float ShowingUntil { get; private set; } = -1f;

        public bool IsShowing
        {
            get { return Time.time < ShowingUntil; }
        }

        public void Trigger(float duration)
        {
            ShowingUntil = Time.time + Mathf.Max(duration, 0f);
        }
    }

    /// <summary>Each frame puts the bolt's source and destination on StartTarget and EndTarget.</summary>
    public class LightningBoltTransformTrackerScript : MonoBehaviour
    {
        public LightningBoltPrefabScript LightningScript;
        public Transform StartTarget;
        public Transform EndTarget;

        private void Update()
        {
            if (LightningScript == null) return;
            if (StartTarget != null && LightningScript.Source != null) LightningScript.Source.transform.position = StartTarget.position;
            if (EndTarget != null && LightningScript.Destination != null) LightningScript.Destination.transform.position = EndTarget.position;
        }
    }
}
