/*
 * Adds an inspector-assigned array of warning objects to EnemyDeadCircle.
 */
using UnityEngine;
using SkyGameKit;

public class EnemyHeli_full4 : EnemyDeadCircle
{
    public GameObject[] warning;
}
