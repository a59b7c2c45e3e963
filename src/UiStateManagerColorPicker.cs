
/*
 * Exposes the color picker's state from UiState as read-only properties and relays each value's
 * change under its own event; the only write it offers is the in-progress flag.
 */
namespace SpriteEditor;

internal class UiStateManagerColorPicker
{
    public UiStateManagerColorPicker(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;

        uiState.ColorPicker.Enabled.EvChanged += () => EvEnabledChanged();
        uiState.ColorPicker.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged();
        uiState.ColorPicker.CurrentTarget.EvChanged += () => EvCurrentTargetChanged();
        uiState.ColorPicker.CurrentColor.EvChanged += () => EvCurrentColorChanged();
        uiState.ColorPicker.CanModify.EvChanged += () => EvCanModifyChanged();
    }

    private UiState uiState;
    private UiStateOperator op;



    public bool Enabled => uiState.ColorPicker.Enabled.Value;
    public bool IsOperationInProgress => uiState.ColorPicker.IsOperationInProgress.Value;
    public ColorPickerTargetType CurrentTarget => uiState.ColorPicker.CurrentTarget.Value;
    public BrabeniaColor CurrentColor => uiState.ColorPicker.CurrentColor.Value;
    public bool CanModify => uiState.ColorPicker.CanModify.Value;

    /// <summary>
    /// Initialized with no-op handlers so the forwarding lambdas in the constructor can invoke them
    /// without a null check.
    /// </summary>
    public event Action EvEnabledChanged = delegate { };
    public event Action EvIsOperationInProgressChanged = delegate { };
    public event Action EvCurrentTargetChanged = delegate { };
    public event Action EvCurrentColorChanged = delegate { };
    public event Action EvCanModifyChanged = delegate { };



    /// <summary>
    /// Start and End only set the shared flag; listeners are told through UiState's EvChanged,
    /// relayed as EvIsOperationInProgressChanged.
    /// </summary>
    public void StartOperation() => uiState.ColorPicker.IsOperationInProgress.Value = true;
    public void EndOperation() => uiState.ColorPicker.IsOperationInProgress.Value = false;
}
