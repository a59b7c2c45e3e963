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
    public Keys ModifierKeys { get; }
    public int Delta { get; }

    public SqMouseEventArgs(Point location, SqButtonType button, Keys modifierKeys, int delta)
    {
        Location = location;
        Button = button;
        ModifierKeys = modifierKeys;
        Delta = delta;
    }
}
