/*
 * Handles pointer movement, enter and leave, with OnStart and OnEnd that take no arguments.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditIdleAction
    {
        void MouseMove(CanvasEditMouseActionArgs e);
        void MouseEnter();
        void MouseLeave();
        void OnStart();
        void OnEnd();
    }
}
