/*
 * Init keeps an untouched copy of the base texture of each checked paper layer, or takes over the
 * copies of the previous command with the same id. Do rebuilds each paper from its copy: the
 * indexes under the marquee are shifted, and the result is copied back only through the mask. Undo
 * swaps the copies back in. Because every Do starts from the copy, shift amounts from merged
 * commands replace one another instead of adding up.
 */
namespace SpriteEditor;

/// <summary>
/// マーキー内の色番号をずらすコマンド
/// Adds shiftAmount to the colour index of every selected paper pixel inside the marquee.
/// Commands with the same id merge and each starts from the pixels before the run, so the amount
/// is always counted from the original.
/// </summary>
internal class CanvasCommandShiftColorIndex : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly CanvasMarquee marquee;
    private readonly int shiftAmount;
    private readonly string id;
    /// <summary>
    /// Maps each paper id to a copy of its base texture taken before the run. The command owns
    /// these copies and frees them in Dispose.
    /// </summary>
    private Dictionary<int, GLTexture8> originals = new();

    public CanvasCommandShiftColorIndex(CanvasModels models, int shiftAmount, string id)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        marquee = models.Marquee;
        this.shiftAmount = shiftAmount;
        this.id = id;
    }

    public void Dispose()
    {
        foreach (var t in originals.Values) t.Dispose();
    }

    public bool Init(ICanvasCommand prev)
    {
        if (prev is CanvasCommandShiftColorIndex c && id == c.id)
        {
            originals = c.originals;
            // The previous command gets an empty dictionary, so disposing it does not free
            // textures now owned here.
            c.originals = new();
            return true;
        }
        originals = new();
        if (ls.CurrentRoot != null)
        {
            // Only paper layers get a copy; papers inside checked folders are included.
            foreach (int i in ls.CurrentRoot.GetCheckedLayerHashesIncludingInCheckedFolders(true).Where(lc.ContainsPaperLayer))
                originals[i] = lc.GetPaperLayer(i).BaseImage.Texture.Clone();
        }
        return false;
    }

    public void Do()
    {
        var mask = marquee.Mask;
        // With no marquee mask, nothing is shifted.
        if (mask == null) return;
        var maskRect = new Rectangle(Point.Empty, mask.Size);
        foreach (var pair in originals)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            var loc = paper.BaseImage.Location;
            // This is the marquee rectangle in the paper's own coordinates. For example, a marquee
            // at (10,5) over a paper at (4,2) gives a rectangle at (6,3) of the mask's size.
            var inBase = new Rectangle(marquee.Location.X - loc.X, marquee.Location.Y - loc.Y, mask.Width, mask.Height);

            using var shifted = new GLTexture8(mask.Size);
            // The result starts as the untouched copy, so pixels outside the mask keep their old
            // indexes.
            var result = pair.Value.Clone();
            // The current render target is saved under this key and restored after drawing.
            GLPaint.SaveTarget("_canvas_command");
            GLPaint.SetTarget8(shifted);
            // Writes the shifted indexes of the paper area under the marquee into a mask-sized
            // texture.
            GLPaint.ShiftColorIndex8(pair.Value, maskRect, inBase, shiftAmount);
            GLPaint.SetTarget8(result);
            // Copies the shifted pixels back into the result only where the mask is drawn.
            GLPaint.CopyTextureWithMask8To8(shifted, mask, inBase, maskRect);
            GLPaint.RestoreTarget("_canvas_command");
            // SwapTexture returns the texture it replaced, and that texture is freed here.
            paper.BaseImage.SwapTexture(result).Dispose();
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in originals)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            // A clone goes in, so the saved copy remains for a later Redo and Undo.
            paper.BaseImage.SwapTexture(pair.Value.Clone()).Dispose();
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
