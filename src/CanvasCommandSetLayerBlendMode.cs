/*
 * Sets a layer's blend mode. Init stores the mode the layer had before, so Undo can put it back;
 * Redo writes the same mode as Do.
 */
namespace SpriteEditor;

/// <summary>
/// レイヤーの合成モードを変更するコマンド
/// </summary>
internal class CanvasCommandSetLayerBlendMode : ICanvasCommand
{
    private readonly ICanvasLayerActual layer;
    private readonly BlendMode value;
    private BlendMode undoValue;

    public CanvasCommandSetLayerBlendMode(CanvasModels models, ICanvasLayerActual layer, BlendMode value)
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
        undoValue = layer.ActualState.BlendMode;
        return false;
    }

    public void Do() => layer.ActualState.BlendMode = value;

    public void Undo() => layer.ActualState.BlendMode = undoValue;

    public void Redo() => layer.ActualState.BlendMode = value;
}
