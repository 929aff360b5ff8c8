using UnityEngine;

/// <summary>
/// Fires every attached camera shake once when the explosion object starts.
/// </summary>
public class BombardingExplosionController : MonoBehaviour
{
    [SerializeField] EventCameraShake[] eventCameraShakes;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < eventCameraShakes.Length; i++)
        {
            eventCameraShakes[i].OnSpawned();
        }
    }
}
