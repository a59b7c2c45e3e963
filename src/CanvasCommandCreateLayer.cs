/*
 * Adds a layer to the collection and makes it the only selected layer. Init saves the current and
 * checked layers of the current root before Do, so Undo can remove the layer and bring that
 * selection back.
 */
namespace SpriteEditor;

/// <summary>
/// 新規レイヤーを作成するコマンド
/// Inserts the new layer and makes it the only selected layer; undoing restores the selection.
/// </summary>
internal class CanvasCommandCreateLayer : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly ICanvasLayerActual layer;
    private readonly int parentHash;
    private readonly int index;
    /// <summary>
    /// Left at -1, with an empty checked list, when no root was current at Init.
    /// </summary>
    private int undoCurrent = -1;
    private int[] undoChecked = Array.Empty<int>();

    public CanvasCommandCreateLayer(CanvasModels models, ICanvasLayerActual layer, int parentHash, int index)
    {
        lc = models.LayerCollection;
        ls = models.LayerSelector;
        this.layer = layer;
        this.parentHash = parentHash;
        this.index = index;
    }

    public void Dispose()
    {
        // A layer outside the collection has been undone, so this command owns and disposes it; an
        // inserted layer is left to the collection.
        if (!lc.ContainsLayer(layer))
            layer.Dispose();
    }

    public bool Init(ICanvasCommand prev)
    {
        if (ls.CurrentRoot != null)
        {
            undoCurrent = ls.CurrentRoot.CurrentLayer;
            undoChecked = ls.CurrentRoot.CheckedLayers.ToArray();
        }
        return false;
    }

    public void Do()
    {
        lc.Insert(parentHash, index, layer);
        ls.CurrentRoot?.SetCurrentLayer(layer.ID);
        ls.CurrentRoot?.ClearCheckedLayers();
    }

    public void Undo()
    {
        lc.Remove(layer.ID);
        ls.CurrentRoot?.SetCurrentLayer(undoCurrent);
        ls.CurrentRoot?.SetCheckedLayers(undoChecked);
    }

    public void Redo() => Do();
}
