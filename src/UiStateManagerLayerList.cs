/*
 * Keeps the layer list's enabled, alpha and blend-mode flags in UiState in step with the editor
 * mode and the current canvas, and relays changes to those flags and the in-progress flag as
 * events. setEnabled recomputes all three flags whenever the mode changes or the canvas slot
 * changes or empties, and once at construction so the flags hold correct values before any event
 * fires.
 */
using SpriteEditor;

namespace SpriteEditor;



internal class UiStateManagerLayerList
{
    public UiStateManagerLayerList(UiState uiState)
    {
        this.uiState = uiState;

        uiState.EvEditorModeChanged += setEnabled;
        uiState.LayerList.Enabled.EvChanged += () => EvEnabledChanged?.Invoke();
        uiState.LayerList.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged?.Invoke();
        uiState.LayerList.AlphaEnabled.EvChanged += () => EvAlphaEnabledChanged?.Invoke();
        uiState.LayerList.BlendModeEnabled.EvChanged += () => EvBlendModeEnabledChanged?.Invoke();

        currentCanvas = uiState.CurrentCanvas;
        currentCanvas.EvChanged += setEnabled;
        currentCanvas.EvEmptied += setEnabled;
        setEnabled();
    }

    private UiState uiState;
    private ReadOnlyCanvasSlot currentCanvas;



    public event Action? EvEnabledChanged;
    public event Action? EvIsOperationInProgressChanged;
    public event Action? EvAlphaEnabledChanged;
    public event Action? EvBlendModeEnabledChanged;

    public bool Enabled => uiState.LayerList.Enabled.Value;
    public bool IsOperationInProgress => uiState.LayerList.IsOperationInProgress.Value;
    public bool AlphaEnabled => uiState.LayerList.AlphaEnabled.Value;
    public bool BlendModeEnabled => uiState.LayerList.BlendModeEnabled.Value;



    public void StartOperation() => uiState.LayerList.IsOperationInProgress.Value = true;
    public void EndOperation() => uiState.LayerList.IsOperationInProgress.Value = false;



    /// <summary>
    /// All three flags get the same value: true only with a canvas present and the mode Normal. For
    /// example, with no canvas in Normal mode, or with a canvas in any other mode, all three become
    /// false.
    /// </summary>
    private void setEnabled()
    {
        bool hasCanvas = (currentCanvas.Canvas is not null);
        bool isNormalMode = (uiState.EditorMode == UiStateEditorModeType.Normal);
        bool b = hasCanvas & isNormalMode;
        uiState.LayerList.Enabled.Value = b;
        uiState.LayerList.AlphaEnabled.Value = b;
        uiState.LayerList.BlendModeEnabled.Value = b;
    }
}
