/*
 * Creates and holds one canvas-size mode and one transform-marquee mode, each kept for the
 * manager's whole lifetime.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupModeManager
{
    public readonly UiStateCanvasEditGroupModeCanvasSize CanvasSize;
    public readonly UiStateCanvasEditGroupModeTransformMarquee TransformMarquee;

    public UiStateCanvasEditGroupModeManager()
    {
        this.CanvasSize = new();
        this.TransformMarquee = new();
    }
}
