/*
 * Sets a layer's opacity. Init stores the value the layer had before, and Redo writes the same
 * value as Do.
 */
namespace SpriteEditor;

/// <summary>
/// レイヤーの不透明度を変更するコマンド
/// </summary>
internal class CanvasCommandSetLayerAlpha : ICanvasCommand
{
    private readonly ICanvasLayerActual layer;
    private readonly float value;
    private float undoValue;

    public CanvasCommandSetLayerAlpha(CanvasModels models, ICanvasLayerActual layer, float value)
    {
        this.layer = layer;
        this.value = value;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Init runs before Do, so this is the opacity from before the change.
        undoValue = layer.ActualState.Alpha;
        return false;
    }

    public void Do() => layer.ActualState.Alpha = value;

    public void Undo() => layer.ActualState.Alpha = undoValue;

    public void Redo() => layer.ActualState.Alpha = value;
}
