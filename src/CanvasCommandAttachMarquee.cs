/*
 * Floats copies of given textures in the marquee images of the paper layers keyed by their IDs,
 * and takes them down again on undo; Redo repeats Do.
 */
namespace SpriteEditor;

/// <summary>
/// 貼り付けた画素をマーキーに浮かせるコマンド
/// Each paper in textures gets a copy of its texture floating at the marquee location.
/// </summary>
internal class CanvasCommandAttachMarquee : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly CanvasMarquee marquee;
    private readonly Dictionary<int, GLTexture8> textures;

    public CanvasCommandAttachMarquee(CanvasModels models, IReadOnlyDictionary<int, IReadOnlyGLTexture8> textures)
    {
        lc = models.LayerCollection;
        marquee = models.Marquee;
        // Clones are kept so the caller may dispose or change its textures afterwards.
        this.textures = textures.ToDictionary(x => x.Key, x => x.Value.Clone());
    }

    public void Dispose()
    {
        foreach (var t in textures.Values) t.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do()
    {
        foreach (var pair in textures)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            // A fresh clone is attached each time, because Undo disposes what it detaches while
            // the stored copy must last for Redo.
            paper.MarqueeImage.Attach(pair.Value.Clone(), marquee.Location);
            paper.ReserveRefresh();
        }
    }

    public void Undo()
    {
        foreach (var pair in textures)
        {
            var paper = lc.GetPaperLayer(pair.Key);
            paper.MarqueeImage.Detach()?.Dispose();
            paper.ReserveRefresh();
        }
    }

    public void Redo() => Do();
}
