/*
 * Receives the canvas's mouse and keyboard events plus Start and End, with End given a
 * CanvasEditActionEndReason; ICanvasEditOperation declares the same ten members.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditActionManager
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
