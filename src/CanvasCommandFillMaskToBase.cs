namespace SpriteEditor;

/// <summary>
/// マスクの範囲を指定色で絵レイヤに塗るコマンド
/// Fills color onto the paper's base wherever maskRect of mask is set, with the top-left of
/// maskRect at the canvas point location. Undoing puts the old base back.
/// </summary>
internal class CanvasCommandFillMaskToBase : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly int layerHash;
    private readonly GLTexture8? mask;
    private readonly Point location;
    private readonly byte color;
    private GLTexture8? undoTexture;

    public CanvasCommandFillMaskToBase(CanvasModels models, int layerHash, IReadOnlyGLTexture8 mask, Point location, Rectangle maskRect, byte color)
    {
        lc = models.LayerCollection;
        this.layerHash = layerHash;
        // Only the part inside the mask is kept; an empty rectangle fills nothing.
        var rect = Rectangle.Intersect(maskRect, new Rectangle(Point.Empty, mask.Size));
        this.mask = rect.Width > 0 && rect.Height > 0 ? mask.Clone(rect) : null;
        this.location = new Point(location.X + rect.X - maskRect.X, location.Y + rect.Y - maskRect.Y);
        this.color = color;
    }

    public void Dispose()
    {
        mask?.Dispose();
        undoTexture?.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        if (mask == null) return;
        var paper = lc.GetPaperLayer(layerHash);
        undoTexture?.Dispose();
        undoTexture = paper.BaseImage.Texture.Clone();

        var baseLoc = paper.BaseImage.Location;
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(paper.BaseImage.Texture);
        GLPaint.FillMask8(mask, new Rectangle(location.X - baseLoc.X, location.Y - baseLoc.Y, mask.Width, mask.Height), new Rectangle(Point.Empty, mask.Size), color);
        GLPaint.RestoreTarget("_canvas_command");
        paper.ReserveRefresh();
    }

    public void Undo()
    {
        if (mask == null) return;
        var paper = lc.GetPaperLayer(layerHash);
        paper.BaseImage.SwapTexture(undoTexture!.Clone()).Dispose();
        paper.ReserveRefresh();
    }

    public void Redo() => Do();
}
