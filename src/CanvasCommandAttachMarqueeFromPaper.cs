/*
 * Cuts the pixels under the marquee mask out of each checked paper layer of the current root,
 * counting layers inside checked folders, and floats them at the marquee location. Do snapshots
 * each base texture before cutting. Undo detaches the floating pixels and swaps the snapshot back
 * into the base.
 */
namespace SpriteEditor;

/// <summary>
/// 絵レイヤからマーキーへ画素を持ち上げるコマンド
/// Every selected paper gives up its pixels under the marquee: they are cut from its base and float
/// in its marquee image at the marquee location.
/// </summary>
internal class CanvasCommandAttachMarqueeFromPaper : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly CanvasMarquee marquee;
    private readonly Dictionary<int, GLTexture8> undoTextures = new();

    public CanvasCommandAttachMarqueeFromPaper(CanvasModels models)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        marquee = models.Marquee;
    }

    public void Dispose()
    {
        foreach (var t in undoTextures.Values) t.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        var mask = marquee.Mask;
        // With no mask or no current root nothing is cut and the snapshot list stays empty, so
        // Undo then does nothing.
        if (mask == null || ls.CurrentRoot == null) return;
        var loc = marquee.Location;
        var maskRect = new Rectangle(Point.Empty, mask.Size);

        // Snapshots from an earlier Do are disposed, since Redo runs Do again and takes new ones.
        foreach (var t in undoTextures.Values) t.Dispose();
        undoTextures.Clear();
        foreach (int id in ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true).Where(lc.ContainsPaperLayer))
        {
            var paper = lc.GetPaperLayer(id);
            var baseImage = paper.BaseImage;
            undoTextures[id] = baseImage.Texture.Clone();
            // Marquee location in base texture coordinates, e.g. a marquee at (10,5) over a base
            // at (2,1) gives (8,4).
            var inBase = new Rectangle(loc.X - baseImage.Location.X, loc.Y - baseImage.Location.Y, mask.Width, mask.Height);

            var lifted = new GLTexture8(mask.Size);
            GLPaint.SaveTarget("_canvas_command");
            GLPaint.SetTarget8(lifted);
            // The pixels under the marquee rectangle are copied, then those outside the mask cleared.
            GLPaint.CopyTexture8To8(baseImage.Texture, maskRect, inBase);
            GLPaint.ReverseFillMask8(mask, maskRect, maskRect, 0);
            GLPaint.SetTarget8(baseImage.Texture);
            // Clears the masked pixels in the base, which completes the cut.
            GLPaint.FillMask8(mask, inBase, maskRect, 0);
            GLPaint.RestoreTarget("_canvas_command");

            paper.MarqueeImage.Attach(lifted, loc);
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in undoTextures)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.MarqueeImage.Detach()?.Dispose();
            paper.BaseImage.SwapTexture(pair.Value.Clone()).Dispose();
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
