/*
 * ExtServerData carries no data; its constructor, Start and Update all have empty bodies.
 */
using UnityEngine;

public class ExtServerData
{
    

    public ExtServerData()
    {
        
    }
    
    private void Start()
    {
        
	}
	
    private void Update()
    {
        
	}
}
