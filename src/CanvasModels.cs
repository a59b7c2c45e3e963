/*
 * Builds the model parts of one canvas from its size, starting palette and animation type, and
 * ties them together through constructor arguments and one settings handler. Parts that take
 * another part are built after it. GetRefreshArgs bundles the palette texture, the marquee mask
 * and location, and the transparent mode into the arguments that layer refreshes read.
 */
namespace SpriteEditor;

/// <summary>
/// The model parts of one canvas, handed together to the facades and the commands.
/// </summary>
internal class CanvasModels : IDisposable
{
    public CanvasSettings Settings { get; }
    public CanvasBaseState State { get; }
    public LayerCollection LayerCollection { get; }
    public LayerSelector LayerSelector { get; }
    public CanvasCommandExecutor CommandExecutor { get; }
    public CanvasMarquee Marquee { get; }
    public CanvasPalette Palette { get; }
    public PaletteSelector PaletteSelector { get; }
    public CanvasTemporaryImage TemporaryImage { get; }
    public FrameCollection FrameCollection { get; }
    public FrameSelector FrameSelector { get; }
    public SpriteFrameCollection SpriteFrameCollection { get; }
    public SpriteFrameSelector SpriteFrameSelector { get; }

    public CanvasModels(Size size, NztkColor[] palette, CanvasAnimationType animationType)
    {
        // Settings is built first because the layer collection and the command executor take it.
        Settings = new CanvasSettings();
        State = new CanvasBaseState(size, animationType);
        LayerCollection = new LayerCollection(Settings);
        LayerSelector = new LayerSelector(LayerCollection);
        CommandExecutor = new CanvasCommandExecutor(Settings);
        Marquee = new CanvasMarquee();
        Palette = new CanvasPalette(palette);
        PaletteSelector = new PaletteSelector();
        TemporaryImage = new CanvasTemporaryImage(size);
        FrameCollection = new FrameCollection();
        // The frame selector takes the layer selector, so that selector must already exist.
        FrameSelector = new FrameSelector(FrameCollection, LayerSelector);
        SpriteFrameCollection = new SpriteFrameCollection();
        SpriteFrameSelector = new SpriteFrameSelector(SpriteFrameCollection);
        // A change of transparent mode redraws the floating pixels.
        Settings.EvChanged += () =>
        {
            // With no current root, the list is empty and nothing refreshes. Otherwise each paper
            // attached to the marquee marks its own root for rebuilding. The handler runs on every
            // settings change, not only transparent mode.
            foreach (int id in LayerSelector.CurrentRoot?.GetMarqueeAttachedLayers() ?? Array.Empty<int>())
                LayerCollection.GetPaperLayer(id).ReserveRefresh();
        };
    }

    /// <summary>
    /// What the layers need to rebuild their pictures now.
    /// </summary>
    public CanvasLayerRefreshArgs GetRefreshArgs() => new CanvasLayerRefreshArgs(Palette.Texture, Marquee.Mask, Marquee.Location, Settings.MarqueeTransparentMode);

    /// <summary>
    /// Only the command executor, layers, marquee, palette and temporary image are disposed here.
    /// </summary>
    public void Dispose()
    {
        CommandExecutor.Dispose();
        LayerCollection.Dispose();
        Marquee.Dispose();
        Palette.Dispose();
        TemporaryImage.Dispose();
    }
}
