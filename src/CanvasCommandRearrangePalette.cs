namespace SpriteEditor;

/// <summary>
/// パレットを並び替えるコマンド
/// map[i] is the new index of colour i. The pixels of every paper and the chosen colour indexes
/// are renumbered the same way, so the picture looks unchanged.
/// </summary>
internal class CanvasCommandRearrangePalette : ICanvasCommand
{
    private readonly CanvasPalette palette;
    private readonly PaletteSelector ps;
    private readonly LayerCollection lc;
    private readonly byte[] map;
    private readonly byte[] inverse = new byte[CanvasPalette.Length];

    public CanvasCommandRearrangePalette(CanvasPalette palette, PaletteSelector ps, LayerCollection lc, byte[] map)
    {
        this.palette = palette;
        this.ps = ps;
        this.lc = lc;
        this.map = map.ToArray();
        for (int i = 0; i < this.map.Length; i++)
            inverse[this.map[i]] = (byte)i;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev) => false;

    private void apply(byte[] m)
    {
        var old = palette.GetRealColors();
        var colors = new NztkColor[old.Length];
        for (int i = 0; i < old.Length; i++)
            colors[m[i]] = old[i];
        palette.SetRealColors(colors, 0);
        using (var remap = new RearrangementObject(m))
            lc.RearrangeAllPaperPalette(remap);
        ps.MainColorIndex = m[ps.MainColorIndex];
        ps.SubColorIndex = m[ps.SubColorIndex];
    }

    public void Do() => apply(map);

    public void Undo() => apply(inverse);

    public void Redo() => apply(map);
}
