/*
 * Renames a layer. Init stores the name the layer had before, so Undo can put it back; Redo writes
 * the same name as Do.
 */
namespace SpriteEditor;

/// <summary>
/// レイヤー名を変更するコマンド
/// </summary>
internal class CanvasCommandSetLayerName : ICanvasCommand
{
    private readonly ICanvasLayerActual layer;
    private readonly string value;
    private string undoValue = "";

    public CanvasCommandSetLayerName(CanvasModels models, ICanvasLayerActual layer, string value)
    {
        this.layer = layer;
        this.value = value;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Read before Do changes it.
        undoValue = layer.ActualState.Name;
        return false;
    }

    public void Do() => layer.ActualState.Name = value;

    public void Undo() => layer.ActualState.Name = undoValue;

    public void Redo() => layer.ActualState.Name = value;
}
