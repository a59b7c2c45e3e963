namespace SpriteEditor;

/// <summary>
/// Selection on the palette: Mask[i] selects palette index Location + i. While floating, Colors are
/// shown over the palette at the selected indexes instead of the real colours there.
/// </summary>
internal class CanvasPaletteMarquee : IReadOnlyPaletteMarquee
{
    public event Action EvUpdated = () => { };
    public event Action EvFloatedUp = () => { };

    public bool Enabled => Mask != null;
    public bool IsFloating { get; private set; }
    public int Location { get; private set; }
    /// <summary>
    /// Null while disabled.
    /// </summary>
    public bool[] Mask { get; private set; } = null!;
    public NztkColor[] Colors { get; private set; } = Array.Empty<NztkColor>();

    public bool IsIndexSelected(int index)
    {
        if (Mask == null) return false;
        int i = index - Location;
        return i >= 0 && i < Mask.Length && Mask[i];
    }

    /// <summary>
    /// Sets the selection; null disables it. Floating colours are dropped. The mask is cut to its
    /// selected span, so Location is the first selected index, as IReadOnlyPaletteMarquee says.
    /// </summary>
    public void Set(bool[]? mask, int location)
    {
        int first = mask == null ? -1 : Array.IndexOf(mask, true);
        if (first >= 0)
        {
            mask = mask!.Skip(first).Take(Array.LastIndexOf(mask, true) + 1 - first).ToArray();
            location += first;
        }
        Mask = mask!;
        Location = location;
        IsFloating = false;
        Colors = Array.Empty<NztkColor>();
        EvUpdated();
    }

    public void SetLocation(int location)
    {
        Location = location;
        EvUpdated();
    }

    /// <summary>
    /// Makes the selection float with colors, one for each mask entry.
    /// </summary>
    public void Float(NztkColor[] colors)
    {
        bool was = IsFloating;
        Colors = colors;
        IsFloating = true;
        if (!was) EvFloatedUp();
        EvUpdated();
    }

    public (bool[]? mask, int location, bool isFloating, NztkColor[] colors) Save() => (Mask, Location, IsFloating, Colors);

    public void Restore((bool[]? mask, int location, bool isFloating, NztkColor[] colors) s)
    {
        bool was = IsFloating;
        Mask = s.mask!;
        Location = s.location;
        IsFloating = s.isFloating;
        Colors = s.colors;
        if (!was && IsFloating) EvFloatedUp();
        EvUpdated();
    }
}
