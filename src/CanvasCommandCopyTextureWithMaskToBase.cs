namespace SpriteEditor;

/// <summary>
/// テクスチャをマスク付きで絵レイヤに描き込むコマンド
/// Copies srcRect of texture, where mask (aligned with srcRect) is set, onto the paper's base with
/// the top-left at the canvas point location. Undoing puts the old base back.
/// </summary>
internal class CanvasCommandCopyTextureWithMaskToBase : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly int layerHash;
    private readonly GLTexture8 texture;
    private readonly GLTexture8 mask;
    private readonly Point location;
    private GLTexture8? undoTexture;

    public CanvasCommandCopyTextureWithMaskToBase(CanvasModels models, int layerHash, IReadOnlyGLTexture8 texture, IReadOnlyGLTexture8 mask, Point location, Rectangle srcRect)
    {
        lc = models.LayerCollection;
        this.layerHash = layerHash;
        // Own copies, since the pixels given may change or go away before a redo.
        this.texture = texture.Clone(srcRect);
        this.mask = mask.Clone(new Rectangle(Point.Empty, srcRect.Size));
        this.location = location;
    }

    public void Dispose()
    {
        texture.Dispose();
        mask.Dispose();
        undoTexture?.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        var paper = lc.GetPaperLayer(layerHash);
        undoTexture?.Dispose();
        undoTexture = paper.BaseImage.Texture.Clone();

        var baseLoc = paper.BaseImage.Location;
        var src = new Rectangle(Point.Empty, texture.Size);
        GLPaint.SaveTarget("_canvas_command");
        GLPaint.SetTarget8(paper.BaseImage.Texture);
        GLPaint.CopyTextureWithMask8To8(texture, mask, new Rectangle(location.X - baseLoc.X, location.Y - baseLoc.Y, src.Width, src.Height), src);
        GLPaint.RestoreTarget("_canvas_command");
        paper.ReserveRefresh();
    }

    public void Undo()
    {
        var paper = lc.GetPaperLayer(layerHash);
        paper.BaseImage.SwapTexture(undoTexture!.Clone()).Dispose();
        paper.ReserveRefresh();
    }

    public void Redo() => Do();
}
