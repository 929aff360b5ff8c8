/// <summary>
/// A widget attached to a Menu or Popup; it is shown and hidden together with its panel.
/// </summary>
public class UIElement : ZUIElementBase
{
}
