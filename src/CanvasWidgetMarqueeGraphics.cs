/*
 * Graphics for the animated selection border. The paint data subscribes to the slot's marquee
 * events in Start and unsubscribes in End. On each update it converts the marquee's border blocks
 * into scaled, flip-adjusted point lists relative to a device-space location. OnTick steps a dash
 * offset so the border pattern moves, and returns true when a redraw is needed.
 */
namespace SpriteEditor;

class CanvasWidgetMarqueeGraphics : ICanvasWidgetGraphics
{
    private CanvasWidgetMarqueeGraphicsPaintData paintData;

    public event Action? EvUpdated;

    public CanvasWidgetMarqueeGraphics()
    {
        this.paintData = new CanvasWidgetMarqueeGraphicsPaintData();
        // Relays paint data updates to listeners of this graphics object.
        this.paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.MarqueeBorder;

    public bool Visible => paintData.Visible;

    public bool IsRenderFloor => false;

    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}

class CanvasWidgetMarqueeGraphicsPaintData : CanvasWidgetGraphicsPaintData
{
    /// <summary>
    /// Hidden whenever there are no border blocks, which is also the state after a disabled marquee
    /// or a missing canvas.
    /// </summary>
    public bool Visible => Points.Length > 0;

    public System.Drawing.PointF[][] Points { get; private set; } = Array.Empty<System.Drawing.PointF[]>();

    public System.Drawing.PointF Location { get; private set; }

    public bool IsBackward { get; private set; }

    /// <summary>
    /// Dash offset, kept in the range 0 to 7 by OnTick.
    /// </summary>
    public int BorderShift { get; private set; }

    public int BorderLength => 4;

    public CanvasWidgetMarqueeGraphicsPaintData()
    {
        
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        // Any change to marquee enablement, border shape or translation recomputes the paint data.
        // End must remove exactly these handlers.
        args.Slot.EvMarqueeEnabledChanged += Refresh;
        args.Slot.EvMarqueeBorderUpdated += Refresh;
        args.Slot.EvMarqueeTranslated += Refresh;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        args.Slot.EvMarqueeEnabledChanged -= Refresh;
        args.Slot.EvMarqueeBorderUpdated -= Refresh;
        args.Slot.EvMarqueeTranslated -= Refresh;
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        if (args.Canvas != null && args.Canvas.Marquee.Enabled)
        {
            setPoints(args.Canvas);
            setLocation(args.Canvas, args.Camera);
            // True when exactly one view axis is flipped, because one mirror reverses the winding
            // of the border.
            this.IsBackward = args.Canvas.ViewFlipH != args.Canvas.ViewFlipV;
        }
        else
        {
            Points = Array.Empty<System.Drawing.PointF[]>();
            Location = System.Drawing.Point.Empty;
            IsBackward = false;
        }
    }

    protected override bool OnTick(float delta, CanvasWidgetGraphicsPaintDataEventArgs args)
    {
        if (Visible)
        {
            // Accumulated time is consumed in steps of 0.125. Each tick advances the shift by at
            // most one step, and the remainder carries over. For example, a delta of 0.2 leaves
            // 0.075 and moves the shift by one.
            borderCount += delta;

            if(borderCount >= 0.125f)
            {
                borderCount -= 0.125f;

                // Wraps after 8 steps, so with delta in seconds the pattern repeats every second.
                BorderShift = (BorderShift + 1) % 8;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Time accumulated from tick deltas that has not yet produced a shift step.
    /// </summary>
    private float borderCount;

    private void setPoints(ICanvas canvas)
    {
        if (canvas == null)
            throw new SqException(41505);

        var c = canvas;
        MarqueeBorder border = c.Marquee.Border;
        float scale = c.ViewScale;
        // Extra offset that moves a right or bottom point onto the last device pixel of its canvas
        // pixel.
        float e = scale - 1;

        var blocks = new System.Drawing.PointF[border.Blocks.Length][];
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i] = new System.Drawing.PointF[border.Blocks[i].Points.Length];

            for (int j = 0; j < blocks[i].Length; j++)
            {
                // Worked example: at scale 4, a right-side point with X = 2 maps to 2*4+3 = 11,
                // the far edge of canvas pixel 2. A left-side point maps to 8.
                float x1 = border.Blocks[i].Points[j].X * scale + (border.Blocks[i].Points[j].IsRight ? e : 0);
                float y1 = border.Blocks[i].Points[j].Y * scale + (border.Blocks[i].Points[j].IsBottom ? e : 0);

                // Points are relative to Location, so a flipped axis just negates the coordinate
                // to mirror around that origin.
                blocks[i][j] = new System.Drawing.PointF(c.ViewFlipH ? -1 * x1 : x1, c.ViewFlipV ? -1 * y1 : y1);
            }
        }

        this.Points = blocks;
    }

    /// <summary>
    /// キャンバスとカメラから選択範囲枠の描画座標を設定するメソッド
    /// </summary>
    /// <param name="canvas"> 対象のキャンバス </param>
    /// <param name="camera"> 描画に必要なカメラ </param>
    /// <exception cref="SqException"></exception>
    private void setLocation(ICanvas canvas, ICanvasBoardCamera camera)
    {
        if (canvas == null)
            throw new SqException(40284);

        var c = canvas;

        float x;
        // With a horizontal flip the marquee origin is measured leftward from the camera's right
        // edge. For example, Right 500, Location.X 10 and ViewScale 4 give 460.
        if (c.ViewFlipH)
            x = camera.DstRect.Right - c.Marquee.Location.X * camera.ViewScale;
        else
            x = camera.DstRect.X + c.Marquee.Location.X * camera.ViewScale;

        float y;
        if (canvas.ViewFlipV)
            y = camera.DstRect.Bottom - c.Marquee.Location.Y * camera.ViewScale;
        else
            y = camera.DstRect.Y + c.Marquee.Location.Y * camera.ViewScale;

        Location = new System.Drawing.PointF(x, y);
    }
}
