namespace SpriteEditor.Domain.Palette;

/// <summary>
/// State of the palette panel that palette commands need, such as the number of columns shown.
/// </summary>
internal class PaletteState
{
    /// <summary>
    /// Number of colour chips in one row of the palette list.
    /// </summary>
    public int Column { get; private set; }

    public void SetColumn(int column)
    {
        Column = column;
    }
}
