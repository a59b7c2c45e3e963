/*
 * Declares a canvas action with MouseDown, MouseMove and MouseUp, a separate OtherMouseDown and
 * OtherMouseUp pair, OnStart with start arguments and OnEnd with a reason; EvFinished passes the
 * action itself to listeners.
 */
using System;

namespace SpriteEditor
{
    internal interface ICanvasEditButtonAction
    {
        event Action<ICanvasEditButtonAction> EvFinished;

        void MouseDown(CanvasEditMouseActionArgs e);
        void MouseMove(CanvasEditMouseActionArgs e);
        void MouseUp(CanvasEditMouseActionArgs e);
        void OtherMouseDown(CanvasEditMouseActionArgs e);
        void OtherMouseUp(CanvasEditMouseActionArgs e);
        void OnStart(CanvasEditMouseActionStartArgs e);
        void OnEnd(CanvasEditActionEndReason reason);
    }
}
