/*
 * Keeps the canvas size and animation type. Each setter raises its change event only when the new
 * value differs, so listeners never hear of a no-op.
 */
namespace SpriteEditor;

/// <summary>
/// Canvas-wide state the commands change: the size and the kind of animation.
/// </summary>
internal class CanvasBaseState
{
    /// <summary>
    /// Each event starts with an empty handler, so the setters can invoke it without a null check.
    /// </summary>
    public event Action EvResized = () => { };
    public event Action EvAnimationTypeChanged = () => { };

    public Size Size { get; private set; }

    public CanvasAnimationType AnimationType { get; private set; }

    public CanvasBaseState(Size size, CanvasAnimationType animationType)
    {
        Size = size;
        AnimationType = animationType;
    }

    public void SetSize(Size size)
    {
        if (Size == size) return;
        Size = size;
        EvResized();
    }

    public void SetAnimationType(CanvasAnimationType type)
    {
        if (AnimationType == type) return;
        AnimationType = type;
        EvAnimationTypeChanged();
    }
}
