// Stand-in for the ZUI asset's ZUIManager: opens the menus and pop-ups of a scene, and Back.
using System.Linq;
using UnityEngine;

/// <summary>
/// Switches the menus and pop-ups of a scene. Back closes the newest pop-up, or else goes to the
/// current menu's PreviousMenu.
/// </summary>
public class ZUIManager : MonoBehaviour
{
    public static ZUIManager Instance;

    public Menu[] AllMenus = new Menu[0];
    public Popup[] AllPopups = new Popup[0];
    public Menu CurActiveMenu;

    public bool EscIsBack { get; set; } = true;

    public Popup CurActivePopup
    {
        get { return Stack.Count > 0 ? Stack.Peek() : null; }
    }

    private System.Collections.Generic.Stack<Popup> Stack
    {
        get { return ZUIPopupStack.Instance.mAllStack[0]; }
    }

    private void Awake()
    {
        Instance = this;
        ZUIPopupStack.Instance = new ZUIPopupStack();
    }

    public void OpenMenu(string name)
    {
        OpenMenu(AllMenus.First(m => m.name == name));
    }

    public void OpenMenu(Menu menu)
    {
        if (CurActiveMenu == menu) return;
        if (CurActiveMenu != null) CurActiveMenu.ChangeVisibility(false);
        CurActiveMenu = menu;
        menu.ChangeVisibility(true);
    }

    public void OpenPopup(string name)
    {
        OpenPopup(AllPopups.First(p => p.name == name));
    }

    public void OpenPopup(Popup popup)
    {
        if (!Stack.Contains(popup)) Stack.Push(popup);
        popup.ChangeVisibility(true);
    }

    public void ClosePopup(string name)
    {
        ClosePopup(AllPopups.First(p => p.name == name));
    }

    public void ClosePopup(Popup popup)
    {
        var rest = Stack.Where(p => p != popup).Reverse().ToList();
        Stack.Clear();
        foreach (var p in rest) Stack.Push(p);
        popup.ChangeVisibility(false);
    }

    public void Back()
    {
        if (Stack.Count > 0)
        {
            ClosePopup(Stack.Peek());
        }
        else if (CurActiveMenu != null && CurActiveMenu.PreviousMenu != null)
        {
            OpenMenu(CurActiveMenu.PreviousMenu);
        }
    }
}
