using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Класс, представляющий собой обертку для панели, которая находится в слое плашек.
/// </summary>
[AddComponentMenu("UI/ZUI/Side-menu", 3)]
public class SideMenu : ZUIElementBase {
		
	public override void ChangeVisibility(bool visible, bool trivial = false)
	{
        // Switches the object at once: no events, child updates or hiding delay.
        base.gameObject.SetActive(visible);
        Visible = visible;
    }

    [Button]
    void TestVisible()
    {
        ChangeVisibility(!Visible);
    }
}
