using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no logic to a bullet.
/// </summary>
public class Bullet2DPath : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
