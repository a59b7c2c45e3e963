/*
 * Turns a layer's clipping on or off. Init stores the flag the layer had before, so Undo can put
 * it back; Redo writes the same flag as Do.
 */
namespace SpriteEditor;

/// <summary>
/// レイヤーのクリッピングを切り替えるコマンド
/// </summary>
internal class CanvasCommandSetLayerIsClipping : ICanvasCommand
{
    private readonly ICanvasLayerActual layer;
    private readonly bool value;
    private bool undoValue;

    public CanvasCommandSetLayerIsClipping(CanvasModels models, ICanvasLayerActual layer, bool value)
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
        undoValue = layer.ActualState.IsClipping;
        return false;
    }

    public void Do() => layer.ActualState.IsClipping = value;

    public void Undo() => layer.ActualState.IsClipping = undoValue;

    public void Redo() => layer.ActualState.IsClipping = value;
}
