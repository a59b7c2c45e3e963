
/*
 * Read-only view of the animation type and menu visibility in UiState, relaying each value's
 * change notification as its own event.
 */
namespace SpriteEditor;



internal class UiStateManagerAnimation
{
    public UiStateManagerAnimation(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;

        uiState.Animation.Type.EvChanged += () => EvTypeChanged?.Invoke();
        uiState.Animation.MenuVisible.EvChanged += () => EvMenuVisibleChanged?.Invoke();
    }

    private UiState uiState;



    public event Action? EvTypeChanged;
    public event Action? EvMenuVisibleChanged;

    public CanvasAnimationType Type => uiState.Animation.Type.Value;
    public bool MenuVisible => uiState.Animation.MenuVisible.Value;
}
