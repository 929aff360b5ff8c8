/*
 * Draws an immediate-mode box with two buttons that load build scenes 1 and 2 by index.
 */
using UnityEngine;

public class PopupAds : MonoBehaviour
{
	void OnGUI ()
	{
		GUI.Box(new Rect(10,10,100,90), "Loader Menu");
		if(GUI.Button(new Rect(20,40,80,20), "Level 1"))
		{
			Application.LoadLevel(1);
		}
		
		if(GUI.Button(new Rect(20,70,80,20), "Level 2"))
		{
			Application.LoadLevel(2);
		}
	}
}
