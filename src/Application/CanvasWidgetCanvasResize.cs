using System.Drawing;
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor.Application;

/// <summary>
/// Margins of a canvas resize in canvas pixels, added on each side of the current canvas; a
/// negative margin crops that side. Gives the resized canvas rectangle and its handle points.
/// </summary>
internal struct CanvasWidgetCanvasResizeMargins
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;

    /// <summary>
    /// The resized canvas in the current canvas's coordinates, e.g. margins 2, 0, 3, 0 on a 10x10
    /// canvas give (-2, 0, 15, 10).
    /// </summary>
    public Rectangle GetRect(Size canvasSize)
    {
        return new Rectangle(-Left, -Top, canvasSize.Width + Left + Right, canvasSize.Height + Top + Bottom);
    }

    /// <summary>
    /// The point of the resized canvas's edge or corner that a direction names: -1 the left or top
    /// edge, 1 the right or bottom edge, 0 the middle of that axis.
    /// </summary>
    public PointF GetHandlePoint(Size canvasSize, Point direction)
    {
        var rect = GetRect(canvasSize);
        float x = direction.X < 0 ? rect.Left : direction.X > 0 ? rect.Right : rect.Left + rect.Width / 2f;
        float y = direction.Y < 0 ? rect.Top : direction.Y > 0 ? rect.Bottom : rect.Top + rect.Height / 2f;
        return new PointF(x, y);
    }
}

/// <summary>
/// Device rectangle of the resized canvas; the canvas control dims everything outside it.
/// </summary>
internal class CanvasWidgetCanvasResizePreviewGraphicsPaintData : CanvasWidgetGraphicsPaintData
{
    private CanvasWidgetCanvasResizeMargins margins;

    public bool Visible { get; private set; }

    public Rectangle ClippedDstRect { get; private set; }

    public void SetValues(CanvasWidgetCanvasResizeMargins margins)
    {
        this.margins = margins;
        Refresh();
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        e.Slot.EvResized += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        e.Slot.EvResized -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        if (e.Canvas == null)
        {
            Visible = false;
            ClippedDstRect = Rectangle.Empty;
            return;
        }
        var rect = e.Camera.CanvasPxToDevicePx(margins.GetRect(e.Canvas.Size));
        ClippedDstRect = e.Camera.TrimDeviceRect(rect);
        Visible = true;
    }
}

/// <summary>
/// Device bounds of one resize handle, a small square centred on its edge or corner.
/// </summary>
internal class CanvasWidgetCanvasResizeHandleGraphicsPaintData : CanvasWidgetGraphicsPaintData
{
    /// <summary>
    /// Side of a handle in logical pixels.
    /// </summary>
    public const int HandleSize = 8;

    private Point direction;
    private CanvasWidgetCanvasResizeMargins margins;

    public bool Visible { get; private set; }

    public Rectangle Bounds { get; private set; }

    public CanvasWidgetCanvasResizeHandleGraphicsPaintData(Point direction)
    {
        this.direction = direction;
    }

    public void SetValues(CanvasWidgetCanvasResizeMargins margins)
    {
        this.margins = margins;
        Refresh();
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        e.Slot.EvResized += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        e.Slot.EvResized -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        if (e.Canvas == null)
        {
            Visible = false;
            Bounds = Rectangle.Empty;
            return;
        }
        var center = e.Camera.CanvasPxToDevicePx(margins.GetHandlePoint(e.Canvas.Size, direction));
        var size = e.Camera.DpiRound(HandleSize);
        Bounds = new Rectangle(center.X - size / 2, center.Y - size / 2, size, size);
        Visible = true;
    }
}

/// <summary>
/// Dims the board outside the resized canvas.
/// </summary>
internal class CanvasWidgetCanvasResizePreview : ICanvasWidget, ICanvasGraphicalWidget
{
    private CanvasWidgetCanvasResizePreviewGraphics graphics;

    public ICanvasWidgetOperation? Operation => null;
    public ICanvasWidgetGraphics Graphics => graphics;
    public int ZIndex => CanvasWidgetZ.CanvasResizePreview;

    public CanvasWidgetCanvasResizePreview(CanvasWidgetArgs args)
    {
        graphics = new CanvasWidgetCanvasResizePreviewGraphics();
    }

    public void SetValues(int left, int top, int right, int bottom)
    {
        graphics.Data.SetValues(new CanvasWidgetCanvasResizeMargins { Left = left, Top = top, Right = right, Bottom = bottom });
    }

    public void Dispose()
    {
        graphics.Dispose();
    }
}

internal class CanvasWidgetCanvasResizePreviewGraphics : ICanvasWidgetGraphics
{
    public readonly CanvasWidgetCanvasResizePreviewGraphicsPaintData Data = new();

    public event Action? EvUpdated;

    public CanvasWidgetCanvasResizePreviewGraphics()
    {
        Data.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        Data.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.CanvasResizePreview;
    public bool Visible => Data.Visible;
    public bool IsRenderFloor => false;
    public CanvasWidgetGraphicsPaintData PaintData => Data;
}

/// <summary>
/// The inside of the resized canvas: dragging it moves the canvas frame over the image, which
/// EvMoved reports as a motion in canvas pixels. A band along its border is left to the handles.
/// </summary>
internal class CanvasWidgetCanvasResizeArea : ICanvasWidget, ICanvasOperatableWidget
{
    public event Action<Point>? EvMoved;

    private CanvasWidgetCanvasResizeAreaOperation operation;

    public ICanvasWidgetOperation Operation => operation;
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => CanvasWidgetZ.CanvasResizeArea;

    public CanvasWidgetCanvasResizeArea(CanvasWidgetArgs args)
    {
        operation = new CanvasWidgetCanvasResizeAreaOperation(args);
        operation.EvMoved += onMoved;
    }

    public void SetValues(int left, int top, int right, int bottom)
    {
        operation.Margins = new CanvasWidgetCanvasResizeMargins { Left = left, Top = top, Right = right, Bottom = bottom };
    }

    public void Dispose()
    {
        operation.EvMoved -= onMoved;
        operation.Dispose();
    }

    private void onMoved(Point movement)
    {
        EvMoved?.Invoke(movement);
    }
}

internal class CanvasWidgetCanvasResizeAreaOperation : ICanvasWidgetOperation
{
    public event Action<Point>? EvMoved;

    public CanvasWidgetCanvasResizeMargins Margins;

    private CanvasWidgetDragEventTranslateMarqueeVirtual left;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    /// <summary>
    /// The marquee-transform drag already reports snapped motions without touching the canvas, so
    /// it serves here as well.
    /// </summary>
    public CanvasWidgetCanvasResizeAreaOperation(CanvasWidgetArgs args)
    {
        left = new(args);
        left.EvTranslated += onTranslated;
        IdleEvent = new CanvasWidgetIdleEventLocationSender(args) { CursorType = GuiCursorType.SizeAll };
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = left;
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
    }

    public void Dispose()
    {
        left.EvTranslated -= onTranslated;
    }

    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        if (args.Canvas == null) return false;
        var rect = args.Camera.CanvasPxToDevicePx(Margins.GetRect(args.Canvas.Size));
        var band = args.Camera.DpiRound(CanvasWidgetCanvasResizeHandleGraphicsPaintData.HandleSize);
        rect.Inflate(-band, -band);
        return rect.Contains(args.DevicePx);
    }

    private void onTranslated(Point movement)
    {
        EvMoved?.Invoke(movement);
    }
}

/// <summary>
/// One resize handle. direction names the sides it pulls (see ModeCanvasResizeAppService);
/// dragging it reports the change of each side's margin through EvResized(left, top, right,
/// bottom), so pulling the left edge 3 pixels to the left reports (3, 0, 0, 0).
/// </summary>
internal class CanvasWidgetCanvasResizeHandle : ICanvasWidget, ICanvasGraphicalWidget, ICanvasOperatableWidget
{
    public delegate void EventResized(int left, int top, int right, int bottom);

    public event EventResized? EvResized;

    private Point direction;
    private CanvasWidgetCanvasResizeHandleGraphics graphics;
    private CanvasWidgetCanvasResizeHandleOperation operation;

    public ICanvasWidgetOperation Operation => operation;
    public ICanvasWidgetGraphics Graphics => graphics;
    /// <summary>
    /// Edge handles are asked before corner handles where the two overlap on a small canvas.
    /// </summary>
    public int ZIndex => direction.X == 0 || direction.Y == 0 ? CanvasWidgetZ.CanvasResizeHandleEdge : CanvasWidgetZ.CanvasResizeHandleCorner;

    public CanvasWidgetCanvasResizeHandle(CanvasWidgetArgs args, Point direction)
    {
        this.direction = direction;
        graphics = new CanvasWidgetCanvasResizeHandleGraphics(direction);
        operation = new CanvasWidgetCanvasResizeHandleOperation(args, direction, graphics.Data);
        operation.EvMoved += onMoved;
    }

    public void SetValues(int left, int top, int right, int bottom)
    {
        graphics.Data.SetValues(new CanvasWidgetCanvasResizeMargins { Left = left, Top = top, Right = right, Bottom = bottom });
    }

    public void Dispose()
    {
        operation.EvMoved -= onMoved;
        operation.Dispose();
        graphics.Dispose();
    }

    /// <summary>
    /// A motion toward the outside grows the side: leftward for the left edge, rightward for the
    /// right edge; the axis a handle does not pull stays 0.
    /// </summary>
    private void onMoved(Point movement)
    {
        int l = direction.X < 0 ? -movement.X : 0;
        int r = direction.X > 0 ? movement.X : 0;
        int t = direction.Y < 0 ? -movement.Y : 0;
        int b = direction.Y > 0 ? movement.Y : 0;
        if (l == 0 && t == 0 && r == 0 && b == 0) return;
        EvResized?.Invoke(l, t, r, b);
    }
}

internal class CanvasWidgetCanvasResizeHandleGraphics : ICanvasWidgetGraphics
{
    public readonly CanvasWidgetCanvasResizeHandleGraphicsPaintData Data;

    public event Action? EvUpdated;

    public CanvasWidgetCanvasResizeHandleGraphics(Point direction)
    {
        Data = new(direction);
        Data.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        Data.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.CanvasResizeHandle;
    public bool Visible => Data.Visible;
    public bool IsRenderFloor => false;
    public CanvasWidgetGraphicsPaintData PaintData => Data;
}

internal class CanvasWidgetCanvasResizeHandleOperation : ICanvasWidgetOperation
{
    public event Action<Point>? EvMoved;

    private CanvasWidgetCanvasResizeHandleGraphicsPaintData data;
    private CanvasWidgetDragEventTranslateMarqueeVirtual left;

    public ICanvasWidgetIdleEvent? IdleEvent { get; }
    public ICanvasWidgetWheelEvent? WheelEvent { get; }
    public ICanvasWidgetDragEvent? LeftDragEvent { get; }
    public ICanvasWidgetDragEvent? RightDragEvent { get; }
    public ICanvasWidgetDragEvent? MiddleDragEvent { get; }
    public ICanvasWidgetKeyEvent? KeyEvent { get; }

    public CanvasWidgetCanvasResizeHandleOperation(CanvasWidgetArgs args, Point direction, CanvasWidgetCanvasResizeHandleGraphicsPaintData data)
    {
        this.data = data;
        left = new(args);
        left.EvTranslated += onTranslated;
        IdleEvent = new CanvasWidgetIdleEventCanvasResizeHandle(args, direction);
        WheelEvent = new CanvasWidgetWheelEventScaling(args);
        LeftDragEvent = new KeepCursorDragEvent(left);
        MiddleDragEvent = new CanvasWidgetDragEventScroll();
    }

    public void Dispose()
    {
        left.EvTranslated -= onTranslated;
    }

    /// <summary>
    /// The handle is hit a little beyond its drawn square, so it is easy to catch.
    /// </summary>
    public bool IsCollided(CanvasWidgetCollisionArgs args)
    {
        if (!data.Visible) return false;
        var rect = data.Bounds;
        var margin = args.Camera.DpiRound(2);
        rect.Inflate(margin, margin);
        return rect.Contains(args.DevicePx);
    }

    private void onTranslated(Point movement)
    {
        EvMoved?.Invoke(movement);
    }

    /// <summary>
    /// Keeps the resize cursor the handle showed on hover while it is dragged.
    /// </summary>
    private class KeepCursorDragEvent : ICanvasWidgetDragEvent
    {
        private ICanvasWidgetDragEvent inner;

        public KeepCursorDragEvent(ICanvasWidgetDragEvent inner)
        {
            this.inner = inner;
        }

        public void DragStart(CanvasWidgetDragEventArgs e)
        {
            var cursor = e.Cursor.Type;
            inner.DragStart(e);
            e.Cursor.Type = cursor;
        }

        public void DragMove(CanvasWidgetDragEventArgs e) => inner.DragMove(e);
        public void DragEnd(CanvasWidgetDragEventArgs e) => inner.DragEnd(e);
        public void DragCancel(CanvasWidgetDragEventArgs e) => inner.DragCancel(e);
        public void Tick(CanvasWidgetDragEventArgs e, float delta) => inner.Tick(e, delta);
    }
}
