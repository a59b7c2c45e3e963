using System.Drawing;
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor;

/// <summary>
/// Shows a fixed cursor and sends the pointer's canvas location to the status display.
/// </summary>
class CanvasWidgetIdleEventLocationSender : ICanvasWidgetIdleEvent
{
    public GuiCursorType CursorType;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetIdleEventLocationSender(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        e.Cursor.Type = CursorType;
        args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = CursorType;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        args.StatusDisplay.ClearEditInfo();
    }
}

/// <summary>
/// Only shows a fixed cursor; used where no status is reported, such as the preview.
/// </summary>
class CanvasWidgetIdleEventSimple : ICanvasWidgetIdleEvent
{
    public GuiCursorType CursorType;

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        e.Cursor.Type = CursorType;
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = CursorType;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
    }
}

/// <summary>
/// Brush preview of the drawing tools: the brush tip is drawn at the pointer in the current layer
/// with the colour the tool paints with. Over a layer that cannot be drawn on, the "no" cursor is
/// shown instead.
/// </summary>
class CanvasWidgetIdleEventDraw : ICanvasWidgetIdleEvent
{
    public GuiCursorType CursorType;
    public CanvasEditDrawColorType ColorType;
    public int lineWidth = 1;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetIdleEventDraw(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        if (e.Canvas is null)
        {
            e.Cursor.Type = GuiCursorType.Default;
            return;
        }
        args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);

        var root = e.Canvas.LayerSelector.CurrentRoot;
        if (root == null || !e.Canvas.Layers.GetLayerInfoDrawable(root.CurrentLayer))
        {
            e.Cursor.Type = GuiCursorType.No;
            args.TemporaryImage.DisableRendering(e.Canvas);
            return;
        }
        e.Cursor.Type = CursorType;

        // Centres the brush on the pointer; for width 3 it covers pointer - 1 through pointer + 1,
        // and even widths lean towards the upper left.
        args.TemporaryImage.Clear(e.Canvas);
        args.TemporaryImage.FillEllipse(e.Canvas, new Rectangle(e.CanvasPx.X - lineWidth / 2, e.CanvasPx.Y - lineWidth / 2, lineWidth, lineWidth));
        args.TemporaryImage.RenderAsLayer(e.Canvas, args.Color.GetColor(e.Canvas, ColorType));
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = e.IsDrawable ? CursorType : GuiCursorType.No;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        if (e.Canvas is not null)
        {
            args.TemporaryImage.DisableRendering(e.Canvas);
        }
        args.StatusDisplay.ClearEditInfo();
    }
}

/// <summary>
/// Pointer preview of the selection tools, drawn in the colour opposite to what lies beneath.
/// </summary>
class CanvasWidgetIdleEventMarquee : ICanvasWidgetIdleEvent
{
    public GuiCursorType CursorType;
    public bool Semitransparent;
    public int lineWidth = 1;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetIdleEventMarquee(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        e.Cursor.Type = CursorType;
        if (e.Canvas is null) return;

        // Uses the same centring as the brush preview; width 1 marks only the pointer pixel.
        args.TemporaryImage.Clear(e.Canvas);
        args.TemporaryImage.FillEllipse(e.Canvas, new Rectangle(e.CanvasPx.X - lineWidth / 2, e.CanvasPx.Y - lineWidth / 2, lineWidth, lineWidth));
        args.TemporaryImage.RenderAsOpponentColor(e.Canvas, Semitransparent);
        args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = CursorType;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        if (e.Canvas is not null)
        {
            args.TemporaryImage.DisableRendering(e.Canvas);
        }
        args.StatusDisplay.ClearEditInfo();
    }
}

/// <summary>
/// Outlines where a click would place the next sprite frame: snapped to the grid when snapping is
/// on, otherwise centred on the pointer, and kept inside the canvas, as CanvasWidgetDragEventAddSprite
/// places it.
/// </summary>
class CanvasWidgetIdleEventAddSprite : ICanvasWidgetIdleEvent
{
    public GuiCursorType CursorType;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetIdleEventAddSprite(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        e.Cursor.Type = CursorType;
        if (e.Canvas is null) return;

        var size = e.Canvas.SpriteFrames.Size;
        if (size.Width <= 0 || size.Height <= 0)
        {
            args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
            return;
        }

        Point loc;
        if (args.Grid.IsSnapping(e.Canvas))
        {
            loc = args.Grid.GetSnapPt(e.Canvas, e.CanvasPx);
        }
        else
        {
            loc = new Point(e.CanvasPx.X - size.Width / 2, e.CanvasPx.Y - size.Height / 2);
        }
        loc.X = Brabenia.Clamp(loc.X, 0, e.Canvas.Size.Width - size.Width);
        loc.Y = Brabenia.Clamp(loc.Y, 0, e.Canvas.Size.Height - size.Height);
        var rect = new Rectangle(loc, size);

        args.TemporaryImage.Clear(e.Canvas);
        args.TemporaryImage.DrawRectangle(e.Canvas, rect, 1);
        args.TemporaryImage.RenderAsOpponentColor(e.Canvas, false);
        args.StatusDisplay.SetEditInfoRect(e.CanvasPx, rect);
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = CursorType;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        if (e.Canvas is not null)
        {
            args.TemporaryImage.DisableRendering(e.Canvas);
        }
        args.StatusDisplay.ClearEditInfo();
    }
}

/// <summary>
/// Shows the eyedropper cursor and the colour a click would pick, sampled the same way the click
/// samples it.
/// </summary>
class CanvasWidgetIdleEventEyedropper : ICanvasWidgetIdleEvent
{
    public bool ReferCurrentLayerOnly;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetIdleEventEyedropper(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public void Move(CanvasWidgetIdleMoveEventArgs e)
    {
        e.Cursor.Type = GuiCursorType.Eyedropper;
        if (e.Canvas is null) return;

        var colorIndex = args.Color.PickColor(e.Canvas, e.CanvasPx, ReferCurrentLayerOnly);
        // -1 means the pointer is over no palette index, for example outside the canvas.
        if (colorIndex == -1)
        {
            args.StatusDisplay.SetEditInfoCursor(e.CanvasPx);
            return;
        }
        var color = e.Canvas.Palette.GetSurfaceColor(colorIndex);
        args.StatusDisplay.SetEditInfoEyedropper(e.CanvasPx, colorIndex, color, ReferCurrentLayerOnly);
    }

    public void Enter(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleEnterReason reason)
    {
        e.Cursor.Type = GuiCursorType.Eyedropper;
    }

    public void Leave(CanvasWidgetIdleChangeEventArgs e, CanvasWidgetIdleLeaveReason reason)
    {
        args.StatusDisplay.ClearEditInfo();
    }
}
