/*
 * Holds two palette indexes and raises an event only when one actually changes.
 */
namespace SpriteEditor;

/// <summary>
/// The main and sub colour indexes chosen on the palette.
/// </summary>
internal class PaletteSelector
{
    public event Action<byte> EvMainColorIndexChanged = a => { };
    public event Action<byte> EvSubColorIndexChanged = a => { };

    /// <summary>
    /// The main index starts at 1 and the sub at 0; setting either to its current value raises no
    /// event.
    /// </summary>
    private byte main = 1;
    private byte sub = 0;

    public byte MainColorIndex
    {
        get => main;
        set
        {
            if (main == value) return;
            main = value;
            EvMainColorIndexChanged(value);
        }
    }

    public byte SubColorIndex
    {
        get => sub;
        set
        {
            if (sub == value) return;
            sub = value;
            EvSubColorIndexChanged(value);
        }
    }
}
