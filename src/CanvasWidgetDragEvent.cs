using System.Drawing;
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

/// <summary>
/// Scrolls the view by the pointer's motion in device pixels, so the canvas follows the pointer.
/// It needs no services: the view position lives on the canvas.
/// </summary>
class CanvasWidgetDragEventScroll : ICanvasWidgetDragEvent
{
    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        e.Cursor.Type = GuiCursorType.Palm;
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        // Device pixels are used because canvas pixels shift as the view scrolls under the
        // pointer. At scale 4 a 12-pixel drag moves the view 3 canvas pixels.
        var motion = e.DeviceDrag.LastMotion;
        float scale = e.Canvas.ViewScale;
        if (scale <= 0) return;
        float x = motion.X / scale;
        float y = motion.Y / scale;
        // A flipped view turns the direction around so that the content still follows the
        // pointer.
        if (e.Canvas.ViewFlipH) x = -x;
        if (e.Canvas.ViewFlipV) y = -y;

        e.Canvas.ViewPosition = new PointF(e.Canvas.ViewPosition.X - x, e.Canvas.ViewPosition.Y - y);
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}

/// <summary>
/// Scrolls the preview. The preview follows the main view until it is locked, so the first motion
/// locks it where it is shown and then moves it from there.
/// </summary>
class CanvasWidgetDragEventScrollPreview : ICanvasWidgetDragEvent
{
    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        e.Cursor.Type = GuiCursorType.Palm;
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        var motion = e.DeviceDrag.LastMotion;
        if (motion.IsEmpty) return;
        float scale = e.Canvas.PreviewScale;
        if (scale <= 0) return;

        if (e.Canvas.PreviewLocked == false)
        {
            e.Canvas.PreviewPosition = e.Canvas.ViewPosition;
            e.Canvas.PreviewLocked = true;
        }

        // The preview is never flipped, so the motion applies as it is.
        e.Canvas.PreviewPosition = new PointF(
            e.Canvas.PreviewPosition.X - motion.X / scale,
            e.Canvas.PreviewPosition.Y - motion.Y / scale);
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}

/// <summary>
/// Unlocks the preview on press, so it follows the main view again.
/// </summary>
class CanvasWidgetDragEventUnlockPreview : ICanvasWidgetDragEvent
{
    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;
        e.Canvas.PreviewLocked = false;
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}

/// <summary>
/// A click on the sprite player toggles sprite playback on the canvas.
/// </summary>
class CanvasWidgetDragEventSpritePlayPause : ICanvasWidgetDragEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetDragEventSpritePlayPause(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        if (args.SpritePlayback.IsPlaying)
        {
            args.SpritePlayback.Pause();
        }
        else
        {
            args.SpritePlayback.Play();
        }
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}

/// <summary>
/// Moves the marquee (and its floating image) with the pointer, snapped to the grid when snapping
/// is on. The moves of one drag share an undo key, so they undo as one step; cancelling removes
/// that step again.
/// </summary>
class CanvasWidgetDragEventTranslateMarquee : ICanvasWidgetDragEvent
{
    /// <summary>
    /// Shared by all instances, so each drag gets its own undo key.
    /// </summary>
    static int idCount;

    private SpriteEditor.Application.CanvasWidgetArgs args;
    private DragAndDrop drag = new DragAndDrop();
    private bool moved;

    public CanvasWidgetDragEventTranslateMarquee(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        e.Cursor.Type = GuiCursorType.SizeAll;
        idCount++;
        moved = false;
        drag.Start(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        drag.Update(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
        if (drag.LastMotion.IsEmpty) return;

        // Adds the snapped step to the marquee's current location, so rounding does not build up
        // over the drag.
        var p = new Point(
            e.Canvas.Marquee.Location.X + drag.LastMotion.X,
            e.Canvas.Marquee.Location.Y + drag.LastMotion.Y);
        e.Canvas.Cmd.Marquee.SetLocation(p, "drag_translate_marquee" + idCount.ToString());
        moved = true;
        e.Canvas.Refresh();
        args.StatusDisplay.SetEditInfoRect(e.CanvasPx, new Rectangle(p, e.Canvas.Marquee.Size));
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        drag.End(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        // Without a move this drag made no undo entry, so there is nothing to remove.
        if (moved)
        {
            e.Canvas.Cmd.DeleteNewestUndoEntry(true);
            e.Canvas.Refresh();
            moved = false;
        }
        drag.End(drag.Location);
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}

/// <summary>
/// Moves a marquee that is being transformed. The marquee is not changed here: each step's
/// motion is raised through EvTranslated, and cancelling raises the motion back to the start.
/// </summary>
class CanvasWidgetDragEventTranslateMarqueeVirtual : ICanvasWidgetDragEvent
{
    public event Action<Point>? EvTranslated;

    private SpriteEditor.Application.CanvasWidgetArgs args;
    private DragAndDrop drag = new DragAndDrop();

    public CanvasWidgetDragEventTranslateMarqueeVirtual(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void DragStart(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        e.Cursor.Type = GuiCursorType.SizeAll;
        drag.Start(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
    }

    public void DragMove(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        drag.Update(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
        if (drag.LastMotion.IsEmpty) return;

        EvTranslated?.Invoke(drag.LastMotion);
    }

    public void DragEnd(CanvasWidgetDragEventArgs e)
    {
        if (e.Canvas is null) return;

        drag.End(args.Grid.GetSnapPt(e.Canvas, e.CanvasPx));
    }

    public void DragCancel(CanvasWidgetDragEventArgs e)
    {
        // Moves the marquee back to where the drag began.
        var motion = new Point(drag.BeginLocation.X - drag.Location.X, drag.BeginLocation.Y - drag.Location.Y);
        if (!motion.IsEmpty)
        {
            EvTranslated?.Invoke(motion);
        }
        drag.End(drag.Location);
    }

    public void Tick(CanvasWidgetDragEventArgs e, float delta)
    {
    }
}
