/*
 * Transparency grid painting. The paint data gets its texture and destination rectangle from the
 * TransparencyGrid on the widget args, and clips drawing to a viewport. It refreshes on grid
 * changes, camera updates and slot grid events, and the temporary-image variant also refreshes on
 * temporary image clear or render. The graphics class relays updates and reports visibility under
 * the TransparencyGrid graphics type.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

class CanvasWidgetTransparencyGridGraphics : ICanvasWidgetGraphics
{
    private CanvasWidgetTransparencyGridGraphicsPaintData paintData;

    public event Action? EvUpdated;

    public CanvasWidgetTransparencyGridGraphics(CanvasWidgetArgs args, bool isTemporaryImageBack)
    {
        this.paintData = new(args, isTemporaryImageBack);
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.TransparencyGrid;

    public bool Visible => paintData != null ? paintData.Visible : false;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}

class CanvasWidgetTransparencyGridGraphicsPaintData : CanvasWidgetGraphicsPaintData
{
    /// <summary>
    /// Widget args from construction. Start, End and Update shadow this with their paint event
    /// args, so this.args is required to reach TransparencyGrid.
    /// </summary>
    private CanvasWidgetArgs args;
    private bool isTemporaryImageBack;

    public bool Visible { get; private set; }

    public IReadOnlyGLTexture32? Texture { get; private set; }

    public System.Drawing.Rectangle Viewport { get; private set; }

    public System.Drawing.Rectangle DstRect { get; private set; }

    public CanvasWidgetTransparencyGridGraphicsPaintData(CanvasWidgetArgs args, bool isTemporaryImageBack)
    {
        this.args = args;
        this.isTemporaryImageBack = isTemporaryImageBack;
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // End removes the same handlers in the same set, including the temporary image ones only
        // for the back variant.
        this.args.TransparencyGrid.EvChanged += Refresh;
        args.Camera.EvUpdated += Refresh;
        args.Slot.EvChanged += Refresh;
        args.Slot.EvGridVisibleChanged += Refresh;
        args.Slot.EvGridSizeChanged += Refresh;

        if (isTemporaryImageBack)
        {
            args.Slot.EvTemporaryImageCleared += Refresh;
            args.Slot.EvTemporaryImageRendered += Refresh;
        }
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        this.args.TransparencyGrid.EvChanged -= Refresh;
        args.Camera.EvUpdated -= Refresh;
        args.Slot.EvChanged -= Refresh;
        args.Slot.EvGridVisibleChanged -= Refresh;
        args.Slot.EvGridSizeChanged -= Refresh;

        if (isTemporaryImageBack)
        {
            args.Slot.EvTemporaryImageCleared -= Refresh;
            args.Slot.EvTemporaryImageRendered -= Refresh;
        }
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // The texture is fetched on every update. When it is null, or there is no canvas, the grid
        // is hidden and its rectangles are emptied.
        this.Texture = this.args.TransparencyGrid.GetTexture();

        if (this.Texture != null && args.Canvas != null)
        {
            this.Visible = getVisible(args.Canvas);
            this.Viewport = getViewport(args.Canvas, args.Camera);

            // The grid supplies its own destination in canvas pixels for the current flip state.
            var dst = this.args.TransparencyGrid.GetDstRect(args.Canvas, args.Camera.FlipH, args.Camera.FlipV);

            // If the grid follows zoom, its rectangle is converted like canvas content. Otherwise
            // it keeps its unscaled size at the camera's top-left. For example, a 64×64 grid is
            // drawn at (DstRect.X, DstRect.Y, 64, 64).
            if (this.args.TransparencyGrid.ShouldReflectZoom(args.Canvas))
                this.DstRect = args.Camera.CanvasPxToDevicePx(dst);
            else
                this.DstRect = new(args.Camera.DstRect.X, args.Camera.DstRect.Y, dst.Width, dst.Height);
        }
        else
        {
            // Texture keeps the value just fetched, but Visible false prevents drawing.
            Visible = false;
            Viewport = System.Drawing.Rectangle.Empty;
            DstRect = System.Drawing.Rectangle.Empty;
        }
    }

    private bool getVisible(ICanvas canvas)
    {
        if (canvas == null)
            return false;

        if (isTemporaryImageBack)
            return canvas.TemporaryImage.Mode == CanvasTemporaryImageMode.Layer;

        return true;
    }

    private System.Drawing.Rectangle getViewport(ICanvas? canvas, ICanvasBoardCamera camera)
    {
        if (canvas == null)
            return System.Drawing.Rectangle.Empty;

        if (isTemporaryImageBack)
        {
            // Clips to the part of the temporary image's rendered region that is on screen.
            // Drawing outside this viewport is cut off.
            var region = camera.CanvasPxToDevicePx(canvas.TemporaryImage.RenderedRegion);
            return System.Drawing.Rectangle.Intersect(region, camera.ClippedDstRect);
        }

        // The standalone grid clips to the whole visible canvas area.
        return camera.ClippedDstRect;
    }
}
