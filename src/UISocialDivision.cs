using UnityEngine;

/// <summary>
/// Division tab. Its Start and Update have empty bodies.
/// </summary>
public class UISocialDivision : MonoBehaviour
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
