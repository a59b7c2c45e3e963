namespace SpriteEditor.Application;

/// <summary>
/// What an info toast shows and how long: it slides in over FadeInTime seconds, stays for
/// DisplayTime seconds (a negative time keeps it until it is removed), then slides out over
/// FadeOutTime seconds.
/// </summary>
internal class InfoToastArgs
{
    public readonly string Text;
    public readonly BrabeniaColor Color;
    public readonly float FadeInTime;
    public readonly float DisplayTime;
    public readonly float FadeOutTime;

    public InfoToastArgs(string text, BrabeniaColor color, float fadeInTime, float displayTime, float fadeOutTime)
    {
        Text = text;
        Color = color;
        FadeInTime = fadeInTime;
        DisplayTime = displayTime;
        FadeOutTime = fadeOutTime;
    }
}

/// <summary>
/// The toast's text and its slide position: Value runs from 0 (hidden above the board) to 1 (fully
/// shown) and back, driven by the board's ticks.
/// </summary>
internal class CanvasWidgetInfoToastGraphicsPaintData : CanvasWidgetGraphicsPaintData
{
    private InfoToastArgs toast;
    private float time;

    public string Text => toast.Text;

    public BrabeniaColor Color => toast.Color;

    public float Value { get; private set; }

    public bool Visible { get; private set; }

    public CanvasWidgetInfoToastGraphicsPaintData(InfoToastArgs toast)
    {
        this.toast = toast;
    }

    protected override void Start(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        // Each board the toast is put on shows it from the start.
        time = 0;
    }

    protected override void End(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
    }

    protected override void Update(CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        Value = getValue(time);
        Visible = Value > 0 || time == 0;
    }

    /// <summary>
    /// Returns true while the toast moves, so the board repaints.
    /// </summary>
    protected override bool OnTick(float delta, CanvasWidgetGraphicsPaintDataEventArgs e)
    {
        time += delta;
        var value = getValue(time);
        var visible = value > 0;
        if (value == Value && visible == Visible) return false;
        Value = value;
        Visible = visible;
        return true;
    }

    private float getValue(float t)
    {
        if (t < toast.FadeInTime)
        {
            return toast.FadeInTime > 0 ? t / toast.FadeInTime : 1f;
        }
        t -= toast.FadeInTime;
        if (toast.DisplayTime < 0 || t < toast.DisplayTime)
        {
            return 1f;
        }
        t -= toast.DisplayTime;
        if (t < toast.FadeOutTime)
        {
            return 1f - t / toast.FadeOutTime;
        }
        return 0f;
    }
}

internal class CanvasWidgetInfoToastGraphics : ICanvasWidgetGraphics
{
    private CanvasWidgetInfoToastGraphicsPaintData paintData;

    public event Action? EvUpdated;

    public CanvasWidgetInfoToastGraphics(InfoToastArgs toast)
    {
        paintData = new CanvasWidgetInfoToastGraphicsPaintData(toast);
        paintData.EvUpdated += () => EvUpdated?.Invoke();
    }

    public void Dispose()
    {
        paintData.Dispose();
    }

    public CanvasWidgetGraphicsType Type => CanvasWidgetGraphicsType.InfoToast;
    public bool Visible => paintData.Visible;
    public bool IsRenderFloor => false;
    public CanvasWidgetGraphicsPaintData PaintData => paintData;
}

/// <summary>
/// A short message that slides down from the top of the board, above every other widget.
/// </summary>
internal class CanvasWidgetInfoToast : ICanvasWidget, ICanvasGraphicalWidget
{
    public ICanvasWidgetOperation? Operation => null;
    public ICanvasWidgetGraphics Graphics { get; }
    public int ZIndex => CanvasWidgetZ.InfoToast;

    public CanvasWidgetInfoToast(CanvasWidgetArgs args, InfoToastArgs toast)
    {
        Graphics = new CanvasWidgetInfoToastGraphics(toast);
    }

    public void Dispose()
    {
        Graphics.Dispose();
    }
}
