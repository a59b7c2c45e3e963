
/*
 * Manages palette panel state in UiState: the enabled flag follows the editor mode and the current
 * canvas, the current tool and column count can be set here, and changes to the enabled,
 * in-progress and tool values are relayed as events. ColumnCount has no relayed change event.
 */
namespace SpriteEditor;



internal class UiStateManagerPalette
{
    public UiStateManagerPalette(UiState uiState)
    {
        this.uiState = uiState;

        uiState.EvEditorModeChanged += setEnabled;
        uiState.Palette.Enabled.EvChanged += () => EvEnabledChanged();
        uiState.Palette.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged();
        uiState.Palette.CurrentTool.EvChanged += () => EvCurrentToolChanged();

        currentCanvas = uiState.CurrentCanvas;
        currentCanvas.EvChanged += setEnabled;
        currentCanvas.EvEmptied += setEnabled;
        setEnabled();
    }

    private UiState uiState;
    private ReadOnlyCanvasSlot currentCanvas;



    public bool Enabled => uiState.Palette.Enabled.Value;
    public bool IsOperationInProgress => uiState.Palette.IsOperationInProgress.Value;
    public UiStatePaletteToolType CurrentTool => uiState.Palette.CurrentTool.Value;
    public int ColumnCount => uiState.Palette.ColumnCount.Value;

    public event Action EvEnabledChanged = delegate { };
    public event Action EvIsOperationInProgressChanged = delegate { };
    public event Action EvCurrentToolChanged = delegate { };



    public void StartOperation() => uiState.Palette.IsOperationInProgress.Value = true;
    public void EndOperation() => uiState.Palette.IsOperationInProgress.Value = false;
    /// <summary>
    /// Ignored outside Normal mode, so the palette tool cannot change while another editor mode is
    /// active.
    /// </summary>
    public void SetCurrentTool(UiStatePaletteToolType tool)
    {
        if(uiState.EditorMode != UiStateEditorModeType.Normal) return;
        uiState.Palette.CurrentTool.Value = tool;
    }
    public void SetColumnCount(int count) => uiState.Palette.ColumnCount.Value = count;



    /// <summary>
    /// Enabled only when a canvas is present and the mode is Normal; run at construction and on
    /// every mode or canvas-slot change.
    /// </summary>
    private void setEnabled()
    {
        bool hasCanvas = (currentCanvas.Canvas is not null);
        bool isNormalMode = (uiState.EditorMode == UiStateEditorModeType.Normal);
        bool b = hasCanvas & isNormalMode;
        uiState.Palette.Enabled.Value = b;
    }
}
