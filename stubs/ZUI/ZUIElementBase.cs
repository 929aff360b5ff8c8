// Stand-in for the ZUI asset's ZUIElementBase, the base of the game's Menu, Popup and SideMenu.
using UnityEngine;

/// <summary>
/// Base of the ZUI panels (Menu, Popup, SideMenu). A hidden panel is switched off by invoking the
/// method named in nameFuncDeactiveMe once its hiding time has passed.
/// </summary>
public class ZUIElementBase : MonoBehaviour
{
    public string nameFuncDeactiveMe = "DeactivateMe";

    public bool Visible { get; set; }

    public virtual void Awake()
    {
    }

    public virtual void ChangeVisibility(bool visible, bool trivial = false)
    {
        Visible = visible;
        gameObject.SetActive(visible);
    }

    private void DeactivateMe()
    {
        gameObject.SetActive(false);
    }
}
