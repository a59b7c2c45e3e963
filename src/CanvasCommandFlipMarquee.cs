/*
 * Mirrors the marquee by drawing its mask, and the floating texture of each attached paper layer,
 * into new textures with a flip option. Do, Undo and Redo all call the same flip, so the command
 * keeps no snapshot.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーを反転するコマンド
/// Mirrors the marquee mask and the floating pixels of the attached papers within the marquee
/// rectangle. Flipping twice gives the original, so undo flips again.
/// </summary>
internal class CanvasCommandFlipMarquee : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly CanvasMarquee marquee;
    private readonly bool horizontal;
    private readonly bool vertical;

    public CanvasCommandFlipMarquee(ILayerCollection lc, LayerSelector ls, CanvasMarquee marquee, bool horizontal, bool vertical)
    {
        this.lc = lc;
        this.ls = ls;
        this.marquee = marquee;
        this.horizontal = horizontal;
        this.vertical = vertical;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev) => false;

    /// <summary>
    /// Returns a new texture of the same size, owned by the caller; src is left as it is.
    /// </summary>
    private GLTexture8 flipped(IReadOnlyGLTexture8 src)
    {
        var result = new GLTexture8(src.Size);
        var rect = new Rectangle(Point.Empty, src.Size);
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(result);
        GLPaint.CopyTexture8To8(src, rect, rect, new GLDrawTextureOption(horizontal, vertical));
        GLPaint.RestoreTarget("_canvas_command");
        return result;
    }

    private void flip()
    {
        // With no mask there is nothing to mirror, and the floating pixels are left as they are
        // too.
        if (marquee.Mask == null) return;
        using (var mask = flipped(marquee.Mask))
            marquee.SetMask(mask, marquee.Location);

        if (ls.CurrentRoot == null) return;
        foreach (int id in ls.CurrentRoot.GetMarqueeAttachedLayers())
        {
            var image = lc.GetPaperLayer(id).MarqueeImage;
            // The floating texture stays at its location; only its pixels are mirrored.
            image.Attach(flipped(image.Texture!), image.Location);
            lc.GetPaperLayer(id).ReserveRefresh();
        }
    }

    public void Do() => flip();

    public void Undo() => flip();

    public void Redo() => flip();
}
