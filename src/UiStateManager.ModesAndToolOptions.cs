
/*
 * Exposes editor tool settings to the UI as thin wrappers over the options held in
 * EditorSession.ToolOptions, plus a provider for per-mode UI state. Each tool wrapper keeps the
 * session, reads values straight from the matching options group on every property access, and
 * writes through its Set methods; it caches nothing. Change notification flows the other way: each
 * constructor subscribes to the session's option events and re-raises them under the wrapper's own
 * event names, so UI code listens to the wrapper instead of the session. Some wrappers point at
 * the same options group, so one setting can surface through two wrappers.
 */
namespace SpriteEditor;



/// <summary>
/// Holds a single mode object, the frame-animation one, built from the shared UiState rather than
/// from the session.
/// </summary>
internal class UiStateManagerModeProvider
{
    public UiStateManagerModeFrameAnimation FrameAnimation;

    public UiStateManagerModeProvider(UiState uiState)
    {
        FrameAnimation = new UiStateManagerModeFrameAnimation(uiState);
    }
}



/// <summary>
/// Bucket fill options: whether only the current layer is sampled, and whether an outline fill is
/// used.
/// </summary>
internal class UiStateManagerToolOptionBucket
{
    public UiStateManagerToolOptionBucket(EditorSession session)
    {
        this.session = session;
        // Each lambda forwards the session's notification to this wrapper's event of the same
        // meaning; the session keeps these handlers, and so this wrapper, for as long as it lives.
        session.ToolOptions.Bucket.EvReferCurrentLayerOnlyChanged += () => EvReferCurrentLayerOnlyChanged();
        session.ToolOptions.Bucket.EvOutlineFillChanged += () => EvOutlineFillChanged();
    }

    private EditorSession session;



    public bool ReferCurrentLayerOnly => session.ToolOptions.Bucket.ReferCurrentLayerOnly;
    public bool OutlineFill => session.ToolOptions.Bucket.OutlineFill;

    /// <summary>
    /// Starting with a no-op handler lets the forwarding lambdas invoke the event without a null
    /// check.
    /// </summary>
    public event Action EvReferCurrentLayerOnlyChanged = delegate { };
    public event Action EvOutlineFillChanged = delegate { };



    /// <summary>
    /// The setter raises nothing itself; subscribers hear of the change only when the session's
    /// option raises its own event, relayed by the constructor.
    /// </summary>
    public void SetReferCurrentLayerOnly(bool value) => session.ToolOptions.Bucket.ReferCurrentLayerOnly = value;
    public void SetOutlineFill(bool value) => session.ToolOptions.Bucket.OutlineFill = value;
}



/// <summary>
/// Reads the session's Shape options, the same group the rectangle wrapper uses, so the two tools
/// share one line width.
/// </summary>
internal class UiStateManagerToolOptionEllipse
{
    public UiStateManagerToolOptionEllipse(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Shape.EvLineWidthChanged += () => EvLineWidthChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.Shape.LineWidth;

    public event Action EvLineWidthChanged = delegate { };



    /// <summary>
    /// Writing here also changes Rectangle.LineWidth, and the single Shape event reaches both
    /// wrappers' EvLineWidthChanged.
    /// </summary>
    public void SetLineWidth(int value) => session.ToolOptions.Shape.LineWidth = value;
}



/// <summary>
/// Eraser options, kept apart from the pen's: its own line width and smoothing flag in the Eraser
/// group.
/// </summary>
internal class UiStateManagerToolOptionEraser
{
    public UiStateManagerToolOptionEraser(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Eraser.EvLineWidthChanged += () => EvLineWidthChanged();
        session.ToolOptions.Eraser.EvLineSmoothingChanged += () => EvLineSmoothingChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.Eraser.LineWidth;
    public bool LineSmoothing => session.ToolOptions.Eraser.LineSmoothing;

    public event Action EvLineWidthChanged = delegate { };
    public event Action EvLineSmoothingChanged = delegate { };



    public void SetLineWidth(int value) => session.ToolOptions.Eraser.LineWidth = value;
    public void SetLineSmoothing(bool value) => session.ToolOptions.Eraser.LineSmoothing = value;
}



/// <summary>
/// The eyedropper's current-layer flag lives in its own group, so it is independent of the bucket's
/// and magic wand's flags of the same name.
/// </summary>
internal class UiStateManagerToolOptionEyedropper
{
    public UiStateManagerToolOptionEyedropper(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Eyedropper.EvReferCurrentLayerOnlyChanged += () => EvReferCurrentLayerOnlyChanged();
    }

    private EditorSession session;



    public bool ReferCurrentLayerOnly => session.ToolOptions.Eyedropper.ReferCurrentLayerOnly;

    public event Action EvReferCurrentLayerOnlyChanged = delegate { };



    public void SetReferCurrentLayerOnly(bool value) => session.ToolOptions.Eyedropper.ReferCurrentLayerOnly = value;
}



internal class UiStateManagerToolOptionLine
{
    public UiStateManagerToolOptionLine(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Line.EvLineWidthChanged += () => EvLineWidthChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.Line.LineWidth;

    public event Action EvLineWidthChanged = delegate { };



    public void SetLineWidth(int value) => session.ToolOptions.Line.LineWidth = value;
}



/// <summary>
/// TransparentMode is the common marquee flag, not a magic-wand setting; it is shared with the
/// rectangular marquee wrapper.
/// </summary>
internal class UiStateManagerToolOptionMagicWand
{
    public UiStateManagerToolOptionMagicWand(EditorSession session)
    {
        this.session = session;
        // These events start null and are raised with ?.Invoke, so a notification with no
        // subscriber does nothing.
        session.ToolOptions.Common.EvMarqueeTransparentModeChanged += () => EvTransparentModeChanged?.Invoke();
        session.ToolOptions.MagicWand.EvReferCurrentLayerOnlyChanged += () => EvReferCurrentLayerOnlyChanged?.Invoke();
        session.ToolOptions.MagicWand.EvSelectAllChanged += () => EvSelectAllChanged?.Invoke();
    }

    private EditorSession session;



    public event Action? EvTransparentModeChanged;
    public event Action? EvReferCurrentLayerOnlyChanged;
    public event Action? EvSelectAllChanged;

    public bool TransparentMode => session.ToolOptions.Common.MarqueeTransparentMode;
    public bool ReferCurrentLayerOnly => session.ToolOptions.MagicWand.ReferCurrentLayerOnly;
    public bool SelectAll => session.ToolOptions.MagicWand.SelectAll;



    /// <summary>
    /// Changes the common flag, so RectangularMarquee.TransparentMode changes too and both wrappers
    /// raise their transparent-mode events.
    /// </summary>
    public void SetTransparentMode(bool value) => session.ToolOptions.Common.MarqueeTransparentMode = value;
    public void SetReferCurrentLayerOnly(bool value) => session.ToolOptions.MagicWand.ReferCurrentLayerOnly = value;
    public void SetSelectAll(bool value) => session.ToolOptions.MagicWand.SelectAll = value;
}



/// <summary>
/// Line width for the marquee pen, stored in its own MarqueePen group apart from the pen's.
/// </summary>
internal class UiStateManagerToolOptionMarqueePen
{
    public UiStateManagerToolOptionMarqueePen(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.MarqueePen.EvLineWidthChanged += () => EvLineWidthChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.MarqueePen.LineWidth;

    public event Action EvLineWidthChanged = delegate { };



    public void SetLineWidth(int value) => session.ToolOptions.MarqueePen.LineWidth = value;
}



/// <summary>
/// Pen options: line width and smoothing flag from the Pen group, relayed the same way as the
/// eraser's.
/// </summary>
internal class UiStateManagerToolOptionPen
{
    public UiStateManagerToolOptionPen(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Pen.EvLineWidthChanged += () => EvLineWidthChanged();
        session.ToolOptions.Pen.EvLineSmoothingChanged += () => EvLineSmoothingChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.Pen.LineWidth;
    public bool LineSmoothing => session.ToolOptions.Pen.LineSmoothing;

    public event Action EvLineWidthChanged = delegate { };
    public event Action EvLineSmoothingChanged = delegate { };



    public void SetLineWidth(int value) => session.ToolOptions.Pen.LineWidth = value;
    public void SetLineSmoothing(bool value) => session.ToolOptions.Pen.LineSmoothing = value;
}



/// <summary>
/// Same Shape group as the ellipse wrapper; setting the width here changes the ellipse's as well.
/// </summary>
internal class UiStateManagerToolOptionRectangle
{
    public UiStateManagerToolOptionRectangle(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Shape.EvLineWidthChanged += () => EvLineWidthChanged();
    }

    private EditorSession session;



    public int LineWidth => session.ToolOptions.Shape.LineWidth;

    public event Action EvLineWidthChanged = delegate { };



    public void SetLineWidth(int value) => session.ToolOptions.Shape.LineWidth = value;
}



/// <summary>
/// Offers only the common marquee transparent flag, the one the magic wand also exposes.
/// </summary>
internal class UiStateManagerToolOptionRectangularMarquee
{
    public UiStateManagerToolOptionRectangularMarquee(EditorSession session)
    {
        this.session = session;
        session.ToolOptions.Common.EvMarqueeTransparentModeChanged += () => EvTransparentModeChanged?.Invoke();
    }

    private EditorSession session;



    public event Action? EvTransparentModeChanged;

    public bool TransparentMode => session.ToolOptions.Common.MarqueeTransparentMode;



    public void SetTransparentMode(bool value) => session.ToolOptions.Common.MarqueeTransparentMode = value;
}
