/*
 * Converts between canvas pixels and device (control) pixels for one canvas slot, using the device
 * size, DPI scale, zoom, view centre, flips and a source rectangle. SetViewport and SetView each
 * store their inputs and then call update. update recomputes DstRect (where SrcRect lands on the
 * device), the device-clipped rectangles and the pan limits, then raises EvUpdated. The conversion
 * methods read DstRect, ViewScale and the flips, so they reflect the most recent update, and
 * canvas coordinates in them are relative to SrcRect's origin.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor.Domain.CanvasBoard;

internal class CanvasBoardCamera : ICanvasBoardCamera, IDisposable
{
    /// <summary>
    /// Read-only view of the slot; the canvas it holds can be null, and update then empties every
    /// rectangle.
    /// </summary>
    private ReadOnlyCanvasSlot slot { get; }
    public ICanvas Canvas => slot.Canvas;

    public Size DeviceSize { get; private set; }
    public float DpiScale { get; private set; } = 1;

    public float ViewScale { get; private set; } = 1;
    public PointF ViewPosition { get; private set; } = new PointF(0, 0);
    public bool FlipH { get; private set; } = false;
    public bool FlipV { get; private set; } = false;
    public int FrameId { get; private set; } = -1;
    public Rectangle DstRect { get; private set; } = new Rectangle(0, 0, 0, 0);
    public Rectangle SrcRect { get; private set; } = new Rectangle(0, 0, 0, 0);
    public Rectangle ClippedDstRect { get; private set; } = new Rectangle(0, 0, 0, 0);
    public RectangleF ClippedSrcRect { get; private set; } = new RectangleF(0, 0, 0, 0);
    /// <summary>
    /// Pan bounds set by update from the canvas size and the canvas's own ViewScale; a canvas 100
    /// wide at canvas ViewScale 2 on an 800-wide device gives an X range of -100 to 200.
    /// </summary>
    public PointF ViewPositionLimitMin { get; private set; }
    public PointF ViewPositionLimitMax { get; private set; }

    public event Action? EvUpdated;

    public CanvasBoardCamera(ReadOnlyCanvasSlot slot)
    {
        this.slot = slot;
    }
    public void Dispose()
    {
    }

    public void SetViewport(float dpiScale, Size size)
    {
        DpiScale = dpiScale;
        DeviceSize = size;
        update();
    }

    public void SetView(CanvasBoardCameraControlData data)
    {
        ViewPosition = data.ViewPosition;
        ViewScale = data.ViewScale;
        FlipH = data.FlipH;
        FlipV = data.FlipV;
        FrameId = data.FrameId;
        SrcRect = data.SrcRect;
        update();
    }


    /// <summary>
    /// Scales a logical length to device pixels, e.g. 10 at DpiScale 1.5 gives 15.
    /// </summary>
    public int DpiRound(float value)
    {
        return Nztk.RoundI(value * DpiScale);
    }

    /// <summary>
    /// When flipped, the offset is measured back from DstRect's right or bottom edge, so canvas x 0
    /// lands on DstRect.Right.
    /// </summary>
    public Point CanvasPxToDevicePx(PointF pt)
    {
        int dx;
        if (FlipH)
        {
            dx = Nztk.RoundI(DstRect.Right - pt.X * ViewScale);
        }
        else
        {
            dx = Nztk.RoundI(DstRect.X + pt.X * ViewScale);
        }
        int dy;
        if (FlipV)
        {
            dy = Nztk.RoundI(DstRect.Bottom - pt.Y * ViewScale);
        }
        else
        {
            dy = Nztk.RoundI(DstRect.Y + pt.Y * ViewScale);
        }
        return new(dx, dy);
    }
    public Rectangle CanvasPxToDevicePx(Rectangle rect)
    {
        int dx;
        // When flipped, the rectangle's far edge (Right) becomes its near device edge, so it
        // starts at DstRect.Right minus Right times the scale; width and height scale the same
        // either way.
        if (FlipH)
        {
            dx = Nztk.RoundI(DstRect.Right - rect.Right * ViewScale);
        }
        else
        {
            dx = Nztk.RoundI(DstRect.X + rect.X * ViewScale);
        }
        int dy;
        if (FlipV)
        {
            dy = Nztk.RoundI(DstRect.Bottom - rect.Bottom * ViewScale);
        }
        else
        {
            dy = Nztk.RoundI(DstRect.Y + rect.Y * ViewScale);
        }
        int dw = Nztk.RoundI(rect.Width * ViewScale);
        int dh = Nztk.RoundI(rect.Height * ViewScale);
        return new Rectangle(dx, dy, dw, dh);
    }

    /// <summary>
    /// Floors rather than rounds, so every device pixel inside one canvas cell maps to that cell;
    /// when flipped, a device pixel spans back from Right - X, so it starts one pixel further in. A
    /// zero ViewScale would divide by zero, so it yields Point.Empty instead.
    /// </summary>
    public Point DevicePxToCanvasPx(Point pt)
    {
        if (ViewScale == 0)
        {
            return Point.Empty;
        }
        float cx;
        if (FlipH)
        {
            // Example: DstRect.Right 200, ViewScale 4, pt.X 199 gives (200 - 199 - 1) / 4 = 0, the
            // first cell from the mirrored edge.
            cx = (DstRect.Right - pt.X - 1) / (float)(ViewScale);
        }
        else
        {
            cx = (pt.X - DstRect.X) / (float)(ViewScale);
        }
        float cy;
        if (FlipV)
        {
            cy = (DstRect.Bottom - pt.Y - 1) / (float)(ViewScale);
        }
        else
        {
            cy = (pt.Y - DstRect.Y) / (float)(ViewScale);
        }
        return new(Nztk.Floor(cx), Nztk.Floor(cy));
    }
    /// <summary>
    /// Converts edges rather than pixels, so no minus-one offset applies and the result stays
    /// fractional; a flipped rectangle takes its canvas X from its right edge.
    /// </summary>
    public RectangleF DevicePxToCanvasPx(Rectangle rect)
    {
        if (ViewScale == 0)
        {
            return RectangleF.Empty;
        }
        float cx;
        if (FlipH)
        {
            cx = (DstRect.Right - rect.Right) / (float)(ViewScale);
        }
        else
        {
            cx = (rect.X - DstRect.X) / (float)(ViewScale);
        }
        float cy;
        if (FlipV)
        {
            cy = (DstRect.Bottom - rect.Bottom) / (float)(ViewScale);
        }
        else
        {
            cy = (rect.Y - DstRect.Y) / (float)(ViewScale);
        }
        float cw = rect.Width / (float)ViewScale;
        float ch = rect.Height / (float)ViewScale;
        return new RectangleF(cx, cy, cw, ch);
    }

    /// <summary>
    /// Clips to the device area at the origin; a rectangle wholly outside yields an empty
    /// rectangle.
    /// </summary>
    public Rectangle TrimDeviceRect(Rectangle rect)
    {
        return Rectangle.Intersect(rect, new(Point.Empty, DeviceSize));
    }

    private void update()
    {
        if (slot.Canvas is null)
        {
            DstRect = Rectangle.Empty;
            SrcRect = Rectangle.Empty;
            ClippedDstRect = Rectangle.Empty;
            ClippedSrcRect = RectangleF.Empty;
        }
        else
        {
            ICanvas canvas = slot.Canvas;
            int dx;
            int dy;
            int dw = Nztk.RoundI(SrcRect.Width * ViewScale);
            int dh = Nztk.RoundI(SrcRect.Height * ViewScale);
            // Places ViewPosition at the device centre, and when flipped the rectangle extends
            // left of the mirrored point, hence minus dw. Device width 800 (integer-halved to
            // 400), ViewPosition.X 32, SrcRect.X 0, scale 2, dw 128: unflipped dx = 400 - 64 =
            // 336, flipped dx = 400 + 64 - 128 = 336.
            if (FlipH)
            {
                dx = Nztk.RoundI(DeviceSize.Width / 2 + (ViewPosition.X - SrcRect.X) * ViewScale - dw);
            }
            else
            {
                dx = Nztk.RoundI(DeviceSize.Width / 2 - (ViewPosition.X - SrcRect.X) * ViewScale);
            }
            if (FlipV)
            {
                dy = Nztk.RoundI(DeviceSize.Height / 2 + (ViewPosition.Y - SrcRect.Y) * ViewScale - dh);
            }
            else
            {
                dy = Nztk.RoundI(DeviceSize.Height / 2 - (ViewPosition.Y - SrcRect.Y) * ViewScale);
            }
            DstRect = new Rectangle(dx, dy, dw, dh);
            ClippedDstRect = TrimDeviceRect(DstRect);
            // Maps the visible device part back to canvas units relative to SrcRect, then shifts
            // by SrcRect's origin to get absolute canvas coordinates; this relies on DstRect
            // having just been assigned.
            RectangleF rect = DevicePxToCanvasPx(ClippedDstRect);
            ClippedSrcRect = new RectangleF(rect.X + SrcRect.X, rect.Y + SrcRect.Y, rect.Width, rect.Height);

            SizeF canvasSize = new(canvas.Size.Width * canvas.ViewScale, canvas.Size.Height * canvas.ViewScale);
            // Each axis lets the view pan past the canvas edge by the amount that half the device
            // exceeds the scaled canvas, in canvas pixels; once the scaled canvas is at least half
            // the device, Min clamps to 0 and Max equals the canvas size.
            ViewPositionLimitMin = new PointF(
                MathF.Min(0, -(DeviceSize.Width / 2f / canvasSize.Width - 1) * canvas.Size.Width),
                MathF.Min(0, -(DeviceSize.Height / 2f / canvasSize.Height - 1) * canvas.Size.Height));
            ViewPositionLimitMax = new PointF(
                canvas.Size.Width - ViewPositionLimitMin.X,
                canvas.Size.Height - ViewPositionLimitMin.Y);
        }
        EvUpdated?.Invoke();
    }
}
