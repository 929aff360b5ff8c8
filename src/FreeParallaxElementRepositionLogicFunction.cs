/*
 * Defines the callback that repositions one parallax element, given its renderer and an amount.
 */
using UnityEngine;

public delegate void FreeParallaxElementRepositionLogicFunction(FreeParallax p, FreeParallaxElement element, float amount, GameObject obj, Renderer r);
