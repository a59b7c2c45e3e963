using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// A mouse event as the view models pass it on: device location, the button, the modifier keys
/// held and the wheel delta.
/// </summary>
internal class SqMouseEventArgs
{
    public Point Location { get; }
    public SqButtonType Button { get; }
    public Keys ModifierKeys { get; private set; }
    public int Delta { get; }

    public SqMouseEventArgs(Point location, SqButtonType button, Keys modifierKeys, int delta)
    {
        Location = location;
        Button = button;
        ModifierKeys = modifierKeys;
        Delta = delta;
    }

    /// <summary>
    /// A modifier key pressed or released while the pointer rests takes effect on the last pointer
    /// event, so hover feedback can follow the key without the mouse moving.
    /// </summary>
    public void UpdateModifierKeys(EditorKeyEventArgs e) => ModifierKeys = e.Modifiers;
}
