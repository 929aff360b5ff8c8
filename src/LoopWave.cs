/*
 * Adds no members to WaveManager; all its behavior is inherited.
 */
using SkyGameKit;
using UnityEngine;

public class LoopWave : WaveManager
{
}
