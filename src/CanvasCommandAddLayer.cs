namespace SpriteEditor;

/// <summary>
/// レイヤーを追加するコマンド
/// The layer is inserted under parentID at index; undoing takes it out again, and a layer that
/// ends outside the canvas is disposed with the command.
/// </summary>
internal class CanvasCommandAddLayer : ICanvasCommand
{
    private readonly ILayerCollection lc;
    private readonly LayerSelector ls;
    private readonly ICanvasLayerActual layer;
    private readonly int parentID;
    private readonly int index;

    public CanvasCommandAddLayer(ILayerCollection lc, LayerSelector ls, ICanvasLayerActual layer, int parentID, int index)
    {
        this.lc = lc;
        this.ls = ls;
        this.layer = layer;
        this.parentID = parentID;
        this.index = index;
    }

    public void Dispose()
    {
        if (!lc.ContainsLayer(layer))
            layer.Dispose();
    }

    public bool Init(ICanvasCommand prev) => false;

    public void Do() => lc.Insert(parentID, index, layer);

    public void Undo() => lc.Remove(layer.ID);

    public void Redo() => lc.Insert(parentID, index, layer);
}
