/*
 * Each frame, sets the cutoff of the SoftMaskScript on this object from a CooldownButton's
 * progress.
 */
namespace UnityEngine.UI.Extensions.Examples{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour {
        public CooldownButton cooldown;
        private SoftMaskScript sauim;

        // Use this for initialization
        void Start() {
            if(cooldown == null) {
                Debug.LogError("Missing Cooldown Button assignment");
            }
            sauim = GetComponent<SoftMaskScript>();
        }

        // Update is called once per frame
        void Update() {
            // Elapsed divided by timeout runs from 0 to 1, so 2.5 of 10 seconds gives 0.25. Lerp
            // clamps the ratio to that range.
            sauim.CutOff = Mathf.Lerp(0f, 1f, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
