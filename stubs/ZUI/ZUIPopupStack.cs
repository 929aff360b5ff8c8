// Stand-in for the ZUI asset's ZUIPopupStack, the stack of open pop-ups.
using System.Collections.Generic;

/// <summary>
/// The open pop-ups, newest on top; ZUIManager keeps one stack per menu layer (only layer 0 is used).
/// </summary>
public class ZUIPopupStack
{
    public static ZUIPopupStack Instance;

    public List<Stack<Popup>> mAllStack = new List<Stack<Popup>> { new Stack<Popup>() };
}
