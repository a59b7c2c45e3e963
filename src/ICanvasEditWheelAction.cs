/*
 * Handles only mouse wheel events, passed as CanvasEditMouseActionArgs.
 */
namespace SpriteEditor
{
    internal interface ICanvasEditWheelAction
    {
        void MouseWheel(CanvasEditMouseActionArgs e);
    }
}
