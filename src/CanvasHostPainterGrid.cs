using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor;

/// <summary>
/// Line positions of a grid in device pixels. The large grid is drawn every GridSize cells in two
/// alternating dash colours, so it shows on light and dark pixels. The small grid marks every
/// pixel in one faint colour, fades in as zoom grows, and is hidden at low zoom.
/// </summary>
class CanvasHostPainterDataGrid : CanvasWidgetGraphicsPaintData
{
    private EditorSettings settings;
    private bool isLarge;

    public bool Visible { get; private set; }
    public float HorizontalStartY { get; private set; }
    public int HorizontalLeft { get; private set; }
    public int HorizontalRight { get; private set; }
    public float HorizontalGap { get; private set; }
    public int HorizontalCount { get; private set; }
    public float VerticalStartX { get; private set; }
    public int VerticalTop { get; private set; }
    public int VerticalBottom { get; private set; }
    public float VerticalGap { get; private set; }
    public int VerticalCount { get; private set; }
    public BrabeniaColor ColorA { get; private set; }
    public BrabeniaColor ColorB { get; private set; }
    public int DashLength { get; private set; }

    public CanvasHostPainterDataGrid(CanvasWidgetArgs args, bool isLarge)
    {
        this.settings = args.Domains.Settings;
        this.isLarge = isLarge;
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvChanged += Refresh;
        args.Slot.EvGridVisibleChanged += Refresh;
        args.Slot.EvGridSizeChanged += Refresh;
        settings.CanvasEdit.EvGridLargeOpacityChanged += Refresh;
        settings.CanvasEdit.EvGridSmallDisplayChanged += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvChanged -= Refresh;
        args.Slot.EvGridVisibleChanged -= Refresh;
        args.Slot.EvGridSizeChanged -= Refresh;
        settings.CanvasEdit.EvGridLargeOpacityChanged -= Refresh;
        settings.CanvasEdit.EvGridSmallDisplayChanged -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        var canvas = args.Canvas;
        var camera = args.Camera;
        if (canvas == null || camera.ViewScale <= 0)
        {
            Visible = false;
            return;
        }

        float scale = camera.ViewScale;
        Rectangle displayRect = camera.DstRect;
        Rectangle clipped = camera.ClippedDstRect;
        RectangleF src = camera.ClippedSrcRect;

        // The small grid is a grid of one-pixel cells.
        float gridW = isLarge ? Brabenia.Max(1, canvas.GridSize.Width) : 1f;
        float gridH = isLarge ? Brabenia.Max(1, canvas.GridSize.Height) : 1f;

        VerticalStartX = getStart(src.X, src.Width, gridW, scale, camera.FlipH) + Brabenia.Max(0, clipped.X);
        HorizontalStartY = getStart(src.Y, src.Height, gridH, scale, camera.FlipV) + Brabenia.Max(0, clipped.Y);
        VerticalGap = gridW * scale;
        HorizontalGap = gridH * scale;
        // Counts the lines from the start to the far edge, the first included; e.g. width 100,
        // start 10, gap 16 gives 1 + 90/16 = 6.
        VerticalCount = 1 + Brabenia.Floor((clipped.Right - VerticalStartX) / VerticalGap);
        HorizontalCount = 1 + Brabenia.Floor((clipped.Bottom - HorizontalStartY) / HorizontalGap);

        if (isLarge)
        {
            // Line ends snap back to the 8-pixel dash period measured from the unclipped display
            // rect, so dashes stay put while scrolling.
            HorizontalLeft = clipped.Left - (clipped.Left - displayRect.Left) % 8;
            VerticalTop = clipped.Top - (clipped.Top - displayRect.Top) % 8;
            HorizontalRight = clipped.Right;
            VerticalBottom = clipped.Bottom;

            // Both colours share the opacity setting; 0..1 maps to alpha 0..255.
            var alpha = (byte)Brabenia.RoundI(Brabenia.Clamp(settings.CanvasEdit.GridLargeOpacity, 0f, 1f) * 255f);
            ColorA = BrabeniaColor.FromARGB(alpha, 0, 0, 0);
            ColorB = BrabeniaColor.FromARGB(alpha, 255, 255, 255);
            DashLength = 4;
            Visible = canvas.GridVisible;
        }
        else
        {
            HorizontalLeft = clipped.Left;
            HorizontalRight = clipped.Right;
            VerticalTop = clipped.Top;
            VerticalBottom = clipped.Bottom;

            // Faint reaches full opacity at scale 48, Strong at 28, Opaque always; None, or any
            // other value, keeps 0 and hides the grid.
            float opacity = 0f;
            var display = settings.CanvasEdit.GetGridSmallDisplayType();
            if (display == GridSmallDisplayType.Faint) opacity = Brabenia.Clamp(scale / 48f, 0f, 1f);
            else if (display == GridSmallDisplayType.Strong) opacity = Brabenia.Clamp(scale / 28f, 0f, 1f);
            else if (display == GridSmallDisplayType.Opaque) opacity = 1f;

            // One colour for both dash halves draws a solid line.
            ColorA = BrabeniaColor.FromARGB((byte)Brabenia.RoundI(opacity * 255f), 192, 192, 192);
            ColorB = ColorA;
            DashLength = 4;
            // Hidden below scale 5 or under 10% opacity.
            Visible = scale >= 5f && opacity >= 0.1f;
        }
    }

    /// <summary>
    /// Device offset of the first line inside the visible area. Unflipped it is the distance to
    /// the next cell boundary, e.g. source x 5, grid 16, scale 2 gives (16 - 5) * 2 = 22; an
    /// aligned start gives 0. Flipped, the line sits at the source far edge's offset into its
    /// cell, one pixel in.
    /// </summary>
    private static float getStart(float srcPos, float srcLength, float grid, float scale, bool flip)
    {
        if (flip)
        {
            return Brabenia.RoundI((srcPos + srcLength) % grid * scale) - 1;
        }
        return Brabenia.RoundI(((grid - srcPos % grid) % grid) * scale);
    }
}

/// <summary>
/// Adapts the grid paint data to the widget graphics interface and relays its updates. isLarge
/// picks the grid of GridSize cells over the one-pixel grid.
/// </summary>
class CanvasHostPainterGrid : ICanvasWidgetGraphics
{
    private CanvasHostPainterDataGrid paintData;

    public event Action? EvUpdated;

    public CanvasHostPainterGrid(CanvasWidgetArgs args, bool isLarge)
    {
        this.paintData = new CanvasHostPainterDataGrid(args, isLarge);
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.Grid;

    public bool Visible => paintData.Visible;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}
