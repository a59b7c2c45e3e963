
/*
 * Builds one option wrapper per tool from the editor session and exposes the tool-option panel's
 * own state from UiState: enabled, in-progress, and the instruction text with its display flag,
 * each change relayed as an event. The enabled flag is true only in Normal editor mode; it is set
 * at construction and on every mode change.
 */
namespace SpriteEditor;



internal class UiStateManagerToolOption
{
    public UiStateManagerToolOption(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        this.session = models.Session;

        // All wrappers share the same session; Ellipse and Rectangle both read its Shape options,
        // and MagicWand and RectangularMarquee share the common marquee transparent flag.
        Bucket = new(session);
        Ellipse = new(session);
        Eraser = new(session);
        Line = new(session);
        MagicWand = new(session);
        Pen = new(session);
        RectangularMarquee = new(session);
        Rectangle = new(session);
        MarqueePen = new(session);
        Eyedropper = new(session);

        uiState.EvEditorModeChanged += setEnabled;
        uiState.ToolOption.Enabled.EvChanged += () => EvEnabledChanged?.Invoke();
        uiState.ToolOption.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged?.Invoke();
        // These two relay changes even though their names lack the Changed suffix: they fire when
        // the display flag or the instruction text changes.
        uiState.ToolOption.IsDisplayingInstruction.EvChanged += () => EvIsDisplayingInstruction?.Invoke();
        uiState.ToolOption.Instruction.EvChanged += () => EvInstruction?.Invoke();

        setEnabled();
    }

    private UiState uiState;
    private EditorSession session;



    public event Action? EvEnabledChanged;
    public event Action? EvIsOperationInProgressChanged;
    public event Action? EvIsDisplayingInstruction;
    public event Action? EvInstruction;

    public bool Enabled => uiState.ToolOption.Enabled.Value;
    public bool IsOperationInProgress => uiState.ToolOption.IsOperationInProgress.Value;
    public bool IsDisplayingInstruction => uiState.ToolOption.IsDisplayingInstruction.Value;
    public string Instruction => uiState.ToolOption.Instruction.Value;

    public UiStateManagerToolOptionBucket Bucket { get; }
    public UiStateManagerToolOptionEllipse Ellipse { get; }
    public UiStateManagerToolOptionEraser Eraser { get; }
    public UiStateManagerToolOptionLine Line { get; }
    public UiStateManagerToolOptionMagicWand MagicWand { get; }
    public UiStateManagerToolOptionPen Pen { get; }
    public UiStateManagerToolOptionRectangularMarquee RectangularMarquee { get; }
    public UiStateManagerToolOptionRectangle Rectangle { get; }
    public UiStateManagerToolOptionMarqueePen MarqueePen { get; }
    public UiStateManagerToolOptionEyedropper Eyedropper { get; }



    private void setEnabled()
    {
        this.uiState.ToolOption.Enabled.Value = (uiState.EditorMode == UiStateEditorModeType.Normal);
    }
}
