/*
 * Takes the full set of canvas mouse, wheel, enter, leave and key events plus Start and
 * End(reason), the same ten members that ICanvasEditActionManager declares.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditOperation
    {
        void MouseDown(CanvasEditMouseActionArgs e);
        void MouseMove(CanvasEditMouseActionArgs e);
        void MouseUp(CanvasEditMouseActionArgs e);
        void MouseWheel(CanvasEditMouseActionArgs e);
        void MouseEnter();
        void MouseLeave();
        void KeyDown(EditorKeyEventArgs e);
        void KeyUp(EditorKeyEventArgs e);
        void Start();
        void End(CanvasEditActionEndReason reason);
    }
}
