/*
 * Turns transparent locking of a paper layer on or off. Init stores the flag before the change, so
 * Undo can restore it; Redo writes the same flag as Do.
 */
namespace SpriteEditor;

/// <summary>
/// 絵レイヤの透明部分の保護を切り替えるコマンド
/// </summary>
internal class CanvasCommandSetLayerIsTransparentLocked : ICanvasCommand
{
    private readonly ICanvasLayerPaper layer;
    private readonly bool value;
    private bool undoValue;

    public CanvasCommandSetLayerIsTransparentLocked(CanvasModels models, ICanvasLayerPaper layer, bool value)
    {
        this.layer = layer;
        this.value = value;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Read from the paper state before Do changes it.
        undoValue = layer.PaperState.IsTransparentLocked;
        return false;
    }

    public void Do() => layer.PaperState.IsTransparentLocked = value;

    public void Undo() => layer.PaperState.IsTransparentLocked = undoValue;

    public void Redo() => layer.PaperState.IsTransparentLocked = value;
}
