namespace SpriteEditor;

/// <summary>
/// Builds the command runs that start or finish floating selections, to be put before an edit so
/// the edit works on settled pixels and colours. Each returns an empty array when nothing is to do.
/// </summary>
internal class CanvasGeneralCommandProvider
{
    private readonly CanvasModels models;

    public CanvasGeneralCommandProvider(CanvasModels models)
    {
        this.models = models;
    }

    /// <summary>
    /// Lifts the selected pixels of the selected papers into the marquee.
    /// </summary>
    public ICanvasCommand[] StartMarqueeFloating()
    {
        var root = models.LayerSelector.CurrentRoot;
        if (models.Marquee.Mask == null || root == null || root.HasMarqueeAttachedLayer())
            return Array.Empty<ICanvasCommand>();
        if (!root.GetCheckedLayerHashesIncludingInCheckedFolders(true).Any(models.LayerCollection.ContainsPaperLayer))
            return Array.Empty<ICanvasCommand>();
        return new ICanvasCommand[] { new CanvasCommandAttachMarqueeFromPaper(models) };
    }

    /// <summary>
    /// Writes the floating pixels onto their papers and drops them from the marquee.
    /// </summary>
    public ICanvasCommand[] FinishMarqueeFloating_Land()
    {
        var root = models.LayerSelector.CurrentRoot;
        var mask = models.Marquee.Mask;
        if (mask == null || root == null || !root.HasMarqueeAttachedLayer())
            return Array.Empty<ICanvasCommand>();

        var list = new List<ICanvasCommand>();
        foreach (int id in root.GetMarqueeAttachedLayers())
        {
            var m = models.LayerCollection.GetPaperLayer(id).MarqueeImage;
            // In transparent mode the floating pixels of index 0 leave the paper under them as it is.
            using var landed = models.Settings.MarqueeTransparentMode ? m.CreateOpaqueMask(mask) : mask.Clone();
            list.Add(new CanvasCommandCopyTextureWithMaskToBase(models, id, m.Texture!, landed, models.Marquee.Location, new Rectangle(Point.Empty, mask.Size)));
        }
        list.Add(new CanvasCommandDetachMarquee(models));
        return list.ToArray();
    }

    public ICanvasCommand[] FinishMarqueeFloating_LandAndDisable()
    {
        var list = FinishMarqueeFloating_Land().ToList();
        if (models.Marquee.Enabled)
            list.Add(new CanvasCommandDisableMarquee(models));
        return list.ToArray();
    }

    /// <summary>
    /// Makes the selected palette colours float.
    /// </summary>
    public ICanvasCommand[] StartPaletteMarqueeFloating()
    {
        var m = models.Palette.Marquee;
        if (!m.Enabled || m.IsFloating)
            return Array.Empty<ICanvasCommand>();
        var colors = new NztkColor[m.Mask.Length];
        for (int i = 0; i < colors.Length; i++)
            colors[i] = m.Location + i < CanvasPalette.Length ? models.Palette.GetRealColor(m.Location + i) : NztkColor.Black;
        return new ICanvasCommand[] { new CanvasCommandSetPaletteMarqueeColors(models.Palette, models.LayerCollection, colors) };
    }

    /// <summary>
    /// Writes the floating colours into the palette at their place and keeps the selection.
    /// </summary>
    public ICanvasCommand[] FinishPaletteMarqueeFloating_Land()
    {
        var m = models.Palette.Marquee;
        if (!m.Enabled || !m.IsFloating)
            return Array.Empty<ICanvasCommand>();
        var colors = models.Palette.GetSurfaceColors().Skip(m.Location).Take(m.Mask.Length).ToArray();
        return new ICanvasCommand[]
        {
            new CanvasCommandSetColors(models.Palette, models.LayerCollection, colors, m.Location),
            new CanvasCommandSetPaletteMarquee(models.Palette, m.Mask, m.Location, ""),
        };
    }

    /// <summary>
    /// Drops the floating colours and the selection.
    /// </summary>
    public ICanvasCommand[] FinishPaletteMarqueeFloating_Disable()
    {
        if (!models.Palette.Marquee.Enabled)
            return Array.Empty<ICanvasCommand>();
        return new ICanvasCommand[] { new CanvasCommandDisablePaletteMarquee(models.Palette) };
    }
}
