/*
 * Idle handler for a canvas resize handle. The handle's direction picks the resize cursor when the
 * pointer enters it. While the pointer moves, the canvas pixel is shown in the status display, and
 * leaving the handle clears that info.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

/// <summary>
/// キャンバスリサイズハンドルの上にマウスポインターがある時の処理を行うクラスを表します。
/// </summary>
class CanvasWidgetIdleEventCanvasResizeHandle : ICanvasWidgetIdleEvent
{
    private CanvasWidgetArgs args;
    private System.Drawing.Point direction;

    public CanvasWidgetIdleEventCanvasResizeHandle(CanvasWidgetArgs args, System.Drawing.Point direction)
    {
        this.args = args;
        this.direction = direction;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        // A zero X component means a top or bottom edge handle. It is checked first, so a (0,0)
        // direction also gets the vertical cursor.
        if (direction.X == 0)
        {
            e.Cursor.Type = GuiCursorType.SizeNS;
            return;
        }

        if (direction.Y == 0)
        {
            e.Cursor.Type = GuiCursorType.SizeWE;
            return;
        }
        // A diagonal where both components are equal, such as (1,1), starts as NWSE, and each
        // camera flip inverts that. For example, (1,1) with FlipH on and FlipV off gives
        // true^true^false = false. The next test is then true, so the cursor is NESW.
        if ((direction.X == direction.Y) ^ e.Camera.FlipH ^ e.Camera.FlipV)
        {
            e.Cursor.Type = GuiCursorType.SizeNWSE;
            return;
        }
        // This is the exact negation of the previous test, so a diagonal handle always gets one of
        // the two diagonal cursors.
        if (!(direction.X == direction.Y) ^ e.Camera.FlipH ^ e.Camera.FlipV)
        {
            e.Cursor.Type = GuiCursorType.SizeNESW;
            return;
        }
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        args.StatusDisplay.ClearEditInfo();
    }
}
