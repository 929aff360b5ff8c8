using UnityEngine;

/// <summary>
/// Social shop tab. Its Start and Update have empty bodies.
/// </summary>
public class UISocialShop : MonoBehaviour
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
