
/*
 * Wraps frame-animation state: the enabled and in-progress flags are read from UiState and their
 * changes relayed, while starting and stopping playback goes to the operator.
 */
namespace SpriteEditor;



internal class UiStateManagerFrameAnimation
{
    public UiStateManagerFrameAnimation(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;

        uiState.FrameAnimation.Enabled.EvChanged += () => EvEnabledChanged?.Invoke();
        uiState.FrameAnimation.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged?.Invoke();
    }

    private UiState uiState;
    private UiStateOperator op;



    public event Action? EvEnabledChanged;
    public event Action? EvIsOperationInProgressChanged;

    public bool Enabled => uiState.FrameAnimation.Enabled.Value;
    public bool IsOperationInProgress => uiState.FrameAnimation.IsOperationInProgress.Value;



    /// <summary>
    /// These only toggle the in-progress flag; they neither start nor stop the animation, which
    /// StartAnimation and StopAnimation do.
    /// </summary>
    public void StartOperation() => uiState.FrameAnimation.IsOperationInProgress.Value = true;
    public void EndOperation() => uiState.FrameAnimation.IsOperationInProgress.Value = false;

    public void StartAnimation() => op.FrameAnimation.StartAnimation();
    public void StopAnimation() => op.FrameAnimation.StopAnimation();
}
