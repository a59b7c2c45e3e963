using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// A key event as the editor passes it on: the values of KeyEventArgs plus KeyRepeat, which is true
/// when the key-down comes from auto-repeat of a key already held.
/// </summary>
internal class EditorKeyEventArgs
{
    public Keys KeyCode { get; }
    public Keys KeyData { get; }
    public int KeyValue { get; }
    public Keys Modifiers { get; }
    public bool Alt { get; }
    public bool Control { get; }
    public bool Shift { get; }
    public bool KeyRepeat { get; }

    public EditorKeyEventArgs(Keys keyCode, Keys keyData, int keyValue, Keys modifiers, bool alt, bool control, bool shift, bool keyRepeat)
    {
        KeyCode = keyCode;
        KeyData = keyData;
        KeyValue = keyValue;
        Modifiers = modifiers;
        Alt = alt;
        Control = control;
        Shift = shift;
        KeyRepeat = keyRepeat;
    }
}
