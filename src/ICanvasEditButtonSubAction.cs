/*
 * Has the same members as ICanvasEditButtonAction, but EvFinished passes an
 * ICanvasEditButtonSubAction; the two are separate interfaces, so implementing one does not
 * satisfy the other.
 */
using System;

namespace SpriteEditor
{
    internal interface ICanvasEditButtonSubAction
    {
        event Action<ICanvasEditButtonSubAction> EvFinished;

        void OnStart(CanvasEditMouseActionStartArgs e);
        void OnEnd(CanvasEditActionEndReason reason);
        void MouseDown(CanvasEditMouseActionArgs e);
        void MouseMove(CanvasEditMouseActionArgs e);
        void MouseUp(CanvasEditMouseActionArgs e);
        void OtherMouseDown(CanvasEditMouseActionArgs e);
        void OtherMouseUp(CanvasEditMouseActionArgs e);
    }
}
