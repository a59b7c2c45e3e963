namespace SpriteEditor;

/// <summary>
/// Copied palette entries ready to paste: which entries from Location on were selected, and the
/// colours of that range.
/// </summary>
internal class PaletteCopyObject {
    public bool[] Mask { get; }
    public int Location { get; }
    /// <summary>
    /// One colour per mask entry.
    /// </summary>
    public NztkColor[] Colors { get; }

    public PaletteCopyObject(bool[] mask, int location, NztkColor[] colors) {
        this.Mask = mask;
        this.Location = location;
        this.Colors = colors;
    }
}
