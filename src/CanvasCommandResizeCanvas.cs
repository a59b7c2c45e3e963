/*
 * Grows or shrinks the canvas by per-edge amounts. Do first saves a copy of every paper's base
 * texture and location, then resizes the layers, the temporary image and the stored size. Undo
 * applies the negated amounts and then writes the saved pixels and locations back, so pixels cut
 * off by a shrink come back.
 */
namespace SpriteEditor;

/// <summary>
/// キャンバスのサイズを変更するコマンド
/// Each edge moves out by its amount (in when negative). Undoing shrinks back and puts every paper's
/// old pixels back, so nothing cut off is lost.
/// </summary>
internal class CanvasCommandResizeCanvas : ICanvasCommand
{
    private readonly CanvasModels models;
    private readonly int left, top, right, bottom;
    private readonly Dictionary<int, (GLTexture8 texture, Point location)> undoImages = new();
    private Size undoSize;

    public CanvasCommandResizeCanvas(CanvasModels models, int left, int top, int right, int bottom)
    {
        this.models = models;
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public void Dispose()
    {
        // The saved copies belong to this command.
        foreach (var i in undoImages.Values) i.texture.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        var lc = models.LayerCollection;
        // Copies from an earlier Do are freed first, since Redo runs Do again.
        foreach (var i in undoImages.Values) i.texture.Dispose();
        undoImages.Clear();
        foreach (int id in lc.GetAllLayerIDs().Where(lc.ContainsPaperLayer))
        {
            var b = lc.GetPaperLayer(id).BaseImage;
            undoImages[id] = (b.Texture.Clone(), b.Location);
        }
        undoSize = models.State.Size;
        // For example, 64x48 with left 2, right 3, top 1 and bottom 0 becomes 69x49.
        var size = new Size(undoSize.Width + left + right, undoSize.Height + top + bottom);
        lc.Resize(left, top, right, bottom);
        models.TemporaryImage.Resize(size);
        models.State.SetSize(size);
    }

    public void Undo()
    {
        var lc = models.LayerCollection;
        lc.Resize(-left, -top, -right, -bottom);
        foreach (var pair in undoImages)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            // A clone goes in so the saved copy remains for a later Undo; SwapTexture returns the
            // texture it replaced, which is disposed.
            paper.BaseImage.SwapTexture(pair.Value.texture.Clone()).Dispose();
            paper.BaseImage.SetLocation(pair.Value.location);
            paper.ReserveRefresh();
        }
        models.TemporaryImage.Resize(undoSize);
        models.State.SetSize(undoSize);
    }

    public void Redo() => Do();
}
