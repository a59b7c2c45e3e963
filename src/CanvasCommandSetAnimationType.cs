/*
 * Changes the canvas animation type. Init keeps the type in effect before the command, so Undo can
 * set it back, and Redo repeats Do.
 */
namespace SpriteEditor;

/// <summary>
/// アニメーションの種類を変更するコマンド
/// </summary>
internal class CanvasCommandSetAnimationType : ICanvasCommand
{
    private readonly CanvasBaseState state;
    private readonly CanvasAnimationType type;
    private CanvasAnimationType undoType;

    public CanvasCommandSetAnimationType(CanvasModels models, CanvasAnimationType type)
    {
        state = models.State;
        this.type = type;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        // Init runs before Do, so this is the old type.
        undoType = state.AnimationType;
        return false;
    }

    public void Do() => state.SetAnimationType(type);

    public void Undo() => state.SetAnimationType(undoType);

    public void Redo() => Do();
}
