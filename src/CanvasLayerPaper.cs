using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// A paper layer: 8-bit indexed pixels drawn through the palette, plus the pixels it has lifted
/// into the marquee and a stroke in progress, if any.
/// </summary>
internal class CanvasLayerPaper : ICanvasLayerPaper
{
    private Size size;
    /// <summary>
    /// Base pixels with the uncommitted stroke applied; null when there is no stroke.
    /// </summary>
    private GLTexture8? composed;

    public int ID { get; set; } = -1;
    public LayerType LayerType => LayerType.Paper;
    public ICanvasLayerRoot Root => CanvasLayerRoot.FindRoot(this)!;
    public LayerFacadeImageManager Images { get; }
    public LayerFacadeStateActual ActualState { get; }
    public LayerFacadeStatePaper PaperState { get; }
    public LayerFacadeImagePaperBase BaseImage { get; }
    public LayerFacadeImagePaperMarquee MarqueeImage { get; }
    public bool IsDrawable => IsShown;
    public bool IsShown => ActualState.Visible && (ActualState.Parent?.IsShown ?? false);

    /// <param name="size">Canvas size.</param>
    /// <param name="texture">Base pixels; the layer owns them from now on.</param>
    /// <param name="location">Canvas point where the top-left of texture lies.</param>
    public CanvasLayerPaper(Size size, GLTexture8 texture, Point location)
    {
        this.size = size;
        Images = new LayerFacadeImageManager(size);
        ActualState = new LayerFacadeStateActual(this);
        PaperState = new LayerFacadeStatePaper(this);
        BaseImage = new LayerFacadeImagePaperBase(texture, location);
        MarqueeImage = new LayerFacadeImagePaperMarquee();
    }

    public void Dispose()
    {
        Images.Dispose();
        BaseImage.Dispose();
        MarqueeImage.Dispose();
        composed?.Dispose();
    }

    public void ReserveRefresh()
    {
        CanvasLayerRoot.ReserveRefreshOf(this);
    }

    /// <summary>
    /// Draws the base (or the base with the stroke) and then the floating pixels, cut out by the
    /// marquee mask, into Images.ViewTexture.
    /// </summary>
    public void Refresh(CanvasLayerRefreshArgs args)
    {
        var baseTex = composed ?? BaseImage.Texture;
        using var opaque = MarqueeImage.Texture != null && args.MarqueeMask != null && args.MarqueeTransparentMode ? MarqueeImage.CreateOpaqueMask(args.MarqueeMask) : null;
        GLPaint.SaveTarget("_canvas_layer_paper");
        GLPaint.SetTarget32(Images.Texture);
        GLPaint.Clear32();
        GLPaint.CopyTexture8To32(baseTex, BaseImage.Location.X, BaseImage.Location.Y, args.Palette);
        if (MarqueeImage.Texture != null && args.MarqueeMask != null)
        {
            GLPaint.CopyTextureWithMask8To32(MarqueeImage.Texture, opaque ?? args.MarqueeMask, args.MarqueeLocation.X, args.MarqueeLocation.Y, args.Palette);
        }
        GLPaint.RestoreTarget("_canvas_layer_paper");
    }

    /// <summary>
    /// With useTxB the stroke in args is applied to a copy of the base, which the next refresh
    /// shows instead of the base; without it the copy is dropped.
    /// </summary>
    public void ComposeTemporaryImage(CanvasLayerTemporaryImageArgs args, bool useTxB)
    {
        composed?.Dispose();
        composed = null;
        if (useTxB)
        {
            composed = BaseImage.Texture.Clone();
            var loc = BaseImage.Location;
            GLPaint.SaveTarget("_canvas_layer_paper");
            GLPaint.SetTarget8(composed);
            GLPaint.FillMask8(args.Buffer, new Rectangle(args.Rect.X - loc.X, args.Rect.Y - loc.Y, args.Rect.Width, args.Rect.Height), args.Rect, args.Color);
            GLPaint.RestoreTarget("_canvas_layer_paper");
        }
        ReserveRefresh();
    }

    /// <summary>
    /// The base grows or shrinks with the canvas; pixels keep their place relative to the old
    /// top-left, which moves by (left, top).
    /// </summary>
    public void Resize(int left, int top, int right, int bottom)
    {
        size = new Size(size.Width + left + right, size.Height + top + bottom);
        Images.Resize(size);

        var tex = new GLTexture8(size);
        var loc = BaseImage.Location;
        GLPaint.SaveTarget("_canvas_layer_paper");
        GLPaint.SetTarget8(tex);
        GLPaint.CopyTexture8To8(BaseImage.Texture, loc.X + left, loc.Y + top);
        GLPaint.RestoreTarget("_canvas_layer_paper");
        BaseImage.SwapTexture(tex).Dispose();
        BaseImage.SetLocation(Point.Empty);
        ReserveRefresh();
    }

    public void RearrangePalette(RearrangementObject remapObj)
    {
        var src = BaseImage.Texture;
        var tex = new GLTexture8(src.Size);
        var rect = new Rectangle(Point.Empty, src.Size);
        GLPaint.SaveTarget("_canvas_layer_paper");
        GLPaint.SetTarget8(tex);
        GLPaint.RemapTexture8To8(src, rect, rect, remapObj);
        GLPaint.RestoreTarget("_canvas_layer_paper");
        BaseImage.SwapTexture(tex).Dispose();

        if (MarqueeImage.Texture is GLTexture8 m)
        {
            var mtex = new GLTexture8(m.Size);
            var mrect = new Rectangle(Point.Empty, m.Size);
            GLPaint.SaveTarget("_canvas_layer_paper");
            GLPaint.SetTarget8(mtex);
            GLPaint.RemapTexture8To8(m, mrect, mrect, remapObj);
            GLPaint.RestoreTarget("_canvas_layer_paper");
            MarqueeImage.Attach(mtex, MarqueeImage.Location);
        }
        ReserveRefresh();
    }

    /// <summary>
    /// A detached copy of the paper, with a new ID to be given on insertion.
    /// </summary>
    public CanvasLayerPaper Clone()
    {
        var p = new CanvasLayerPaper(size, BaseImage.Texture.Clone(), BaseImage.Location);
        p.ActualState.CopyFrom(ActualState);
        p.PaperState.IsTransparentLocked = PaperState.IsTransparentLocked;
        return p;
    }
}
