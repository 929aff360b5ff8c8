// Stand-in for the ZUI asset's UIElement, a widget shown and hidden with its panel.
/// <summary>
/// A widget attached to a Menu or Popup; it is shown and hidden together with its panel.
/// </summary>
public class UIElement : ZUIElementBase
{
}
