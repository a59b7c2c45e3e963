/*
 * Mirrors the current canvas's animation type into the shared animation state, and shows the
 * animation menu only for a canvas with no animation. It recomputes on mode, canvas-slot and
 * animation-type changes.
 */
namespace SpriteEditor;


internal class UiStateOperatorAnimation
{
    private UiState uiState;

    public UiStateOperatorAnimation(UiState uiState)
    {
        this.uiState = uiState;

        this.uiState.EvEditorModeChanged += this.updateState;
        this.uiState.CurrentCanvas.EvChanged += this.updateState;
        this.uiState.CurrentCanvas.EvEmptied += this.updateState;
        this.uiState.CurrentCanvas.EvAnimationTypeChanged += this.updateState;
    }

    private void updateState()
    {
        if (this.uiState.CurrentCanvas.Canvas is ICanvas s)
        {
            this.uiState.Animation.Type.Value = s.AnimationType;
            var type = this.uiState.Animation.Type.Value;
            this.uiState.Animation.MenuVisible.Value = type == CanvasAnimationType.None;
        }
        else
        {
            // With no canvas the type falls back to None, yet the menu is hidden, unlike an open
            // canvas without animation.
            this.uiState.Animation.Type.Value = CanvasAnimationType.None;
            this.uiState.Animation.MenuVisible.Value = false;
        }
    }
}
