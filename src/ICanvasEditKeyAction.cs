/*
 * Receives key presses and releases as EditorKeyEventArgs, with no start or end hooks.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditKeyAction
    {
        void KeyDown(EditorKeyEventArgs e);
        void KeyUp(EditorKeyEventArgs e);
    }
}
