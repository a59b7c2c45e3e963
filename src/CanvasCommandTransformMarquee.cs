/*
 * Maps the saved marquee mask and the floating images of the attached papers onto the
 * quadrilateral of four corner points. Init saves the originals, or takes them over from a
 * previous command with the same non-empty id. Do transforms from these originals into a texture
 * covering the corners' bounding box. Undo restores the saved marquee and reattaches copies of the
 * saved images.
 */
namespace SpriteEditor;

/// <summary>
/// マーキーを変形するコマンド
/// Maps the marquee as it was before the run of transforms onto the quadrilateral of the four
/// corners, together with the floating pixels. Commands with the same id merge, each starting from
/// the same original, so one undo goes back to before the run.
/// </summary>
internal class CanvasCommandTransformMarquee : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly CanvasMarquee marquee;
    private readonly Point topLeft, topRight, bottomLeft, bottomRight;
    private readonly string id;
    /// <summary>
    /// The marquee state before the first transform of a merged run; it becomes null after being
    /// handed to a later command.
    /// </summary>
    private CanvasCommandMarqueeState? original;
    /// <summary>
    /// Maps each attached paper id to a copy of its floating image and location from before the
    /// run.
    /// </summary>
    private Dictionary<int, (GLTexture8 texture, Point location)> originalImages = new();

    public CanvasCommandTransformMarquee(CanvasModels models, Point topLeft, Point topRight, Point bottomLeft, Point bottomRight, string id)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        marquee = models.Marquee;
        this.topLeft = topLeft;
        this.topRight = topRight;
        this.bottomLeft = bottomLeft;
        this.bottomRight = bottomRight;
        this.id = id;
    }

    public void Dispose()
    {
        original?.Dispose();
        foreach (var o in originalImages.Values) o.texture.Dispose();
    }

    public bool Init(ICanvasCommand prev)
    {
        if (prev is CanvasCommandTransformMarquee c && id != "" && id == c.id)
        {
            // The originals now belong to this command; the merged one is disposed.
            original = c.original;
            originalImages = c.originalImages;
            // Without clearing, disposing the merged command would free textures this command
            // still reads.
            c.original = null;
            c.originalImages = new();
            return true;
        }
        original = new CanvasCommandMarqueeState(marquee);
        originalImages = new();
        if (ls.CurrentRoot != null)
        {
            foreach (int i in ls.CurrentRoot.GetMarqueeAttachedLayers())
            {
                var image = lc.GetPaperLayer(i).MarqueeImage;
                // A copy of each attached layer's floating texture is kept with its location, so
                // every merged transform starts from the same pixels.
                originalImages[i] = (image.Texture!.Clone(), image.Location);
            }
        }
        return false;
    }

    private GLTexture8 transform(IReadOnlyGLTexture8 src, Rectangle bounds)
    {
        var result = new GLTexture8(bounds.Size);
        // o turns a canvas point into one relative to bounds. For example, topLeft (5,7) with
        // bounds at (2,3) becomes (3,4).
        Point o(Point p) => new Point(p.X - bounds.X, p.Y - bounds.Y);
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(result);
        // The whole source is mapped onto the four shifted corners in the new texture.
        GLPaint.CopyTextureTransform8To8(src, o(topLeft), o(topRight), o(bottomLeft), o(bottomRight), new Rectangle(Point.Empty, src.Size));
        GLPaint.RestoreTarget("_canvas_command");
        // The caller owns the returned texture.
        return result;
    }

    public void Do()
    {
        // With no saved mask nothing is transformed, and the floating images stay as they are.
        if (original?.Mask == null) return;
        var pts = new[] { topLeft, topRight, bottomLeft, bottomRight };
        int left = pts.Min(p => p.X), top = pts.Min(p => p.Y);
        // For example, corners (2,3), (10,3), (2,8) and (10,8) give bounds at (2,3) of size 8x5.
        // The Math.Max keeps a flat quadrilateral at a width or height of at least 1.
        var bounds = new Rectangle(left, top, Math.Max(pts.Max(p => p.X) - left, 1), Math.Max(pts.Max(p => p.Y) - top, 1));

        // The transformed mask is freed once SetMask has been called with it.
        using (var mask = transform(original.Mask, bounds))
            marquee.SetMask(mask, bounds.Location);
        foreach (var pair in originalImages)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            // Each image is transformed with the same bounds as the mask, so it stays lined up
            // with the mask; the new texture goes to Attach.
            paper.MarqueeImage.Attach(transform(pair.Value.texture, bounds), bounds.Location);
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        // Puts back the mask and location from before the run.
        original?.Apply(marquee);
        foreach (var pair in originalImages)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            // Clones go in, so the saved textures remain for a later Redo and Undo.
            paper.MarqueeImage.Attach(pair.Value.texture.Clone(), pair.Value.location);
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
