/// <summary>
/// A text item of a screen (it sits on an object with a GUIText); clicks on it reach the screen
/// like any other item.
/// </summary>
public class GUIItemText : GUIItem
{
}
