// Stand-in for the Free Parallax asset (global FreeParallax): layers of objects that scroll by Speed
// times their ratio on the frame loop, along x (IsHorizontal) or y. With useLoop, a piece that has
// moved a whole layer length ahead of the last piece goes on behind it. useLoop and
// activeUpdate are the game's own fields.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FreeParallaxElement
{
    public List<GameObject> GameObjects = new List<GameObject>();
    public float SpeedRatio = 1f;
    public FreeParallaxElementRepositionLogicFunction RepositionLogicFunction;
}

public class FreeParallax : MonoBehaviour
{
    public List<FreeParallaxElement> Elements = new List<FreeParallaxElement>();
    public float Speed;
    public bool IsHorizontal = true;
    public bool useLoop = true;
    public bool activeUpdate = true;

    private void Update()
    {
        if (!activeUpdate || Speed == 0f) return;
        foreach (FreeParallaxElement element in Elements)
        {
            float amount = Speed * element.SpeedRatio * Time.deltaTime;
            Vector3 move = IsHorizontal ? new Vector3(amount, 0f, 0f) : new Vector3(0f, amount, 0f);
            float layerLength = 0f;
            foreach (GameObject go in element.GameObjects)
            {
                if (go == null) continue;
                go.transform.position += move;
                layerLength += Length(go);
            }
            if (!useLoop || layerLength <= 0f) continue;
            foreach (GameObject go in element.GameObjects)
            {
                if (go == null) continue;
                Renderer r = go.GetComponent<Renderer>();
                if (element.RepositionLogicFunction != null)
                {
                    element.RepositionLogicFunction(this, element, amount, go, r);
                    continue;
                }
                Vector3 p = go.transform.position;
                float along = IsHorizontal ? p.x : p.y;
                float trail = Trail(element, amount);
                // A piece a whole layer ahead of the last one goes on behind it.
                if (amount < 0f && along < trail - layerLength + Length(go)) along += layerLength;
                else if (amount > 0f && along > trail + layerLength - Length(go)) along -= layerLength;
                else continue;
                go.transform.position = IsHorizontal ? new Vector3(along, p.y, p.z) : new Vector3(p.x, along, p.z);
            }
        }
    }

    private float Length(GameObject go)
    {
        Renderer r = go.GetComponent<Renderer>();
        if (r == null) return 0f;
        return IsHorizontal ? r.bounds.size.x : r.bounds.size.y;
    }

    /// <summary>The position of the last piece in the direction of travel.</summary>
    private float Trail(FreeParallaxElement element, float amount)
    {
        float trail = amount < 0f ? float.MinValue : float.MaxValue;
        foreach (GameObject go in element.GameObjects)
        {
            if (go == null) continue;
            float along = IsHorizontal ? go.transform.position.x : go.transform.position.y;
            trail = amount < 0f ? Mathf.Max(trail, along) : Mathf.Min(trail, along);
        }
        return trail;
    }
}
