/*
 * Holds a BaseEnemy reference assigned in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class SpawnBurn : MonoBehaviour
{
    public SkyGameKit.BaseEnemy baseEnemy;
}
