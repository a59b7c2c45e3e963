/*
 * Groups the per-group mode sub-managers; CanvasSize is built once in the constructor over the
 * same group state.
 */
namespace SpriteEditor;

class UiStateManagerCanvasEditGroupModeManager
{
    public UiStateManagerCanvasEditGroupModeCanvasSize CanvasSize;

    public UiStateManagerCanvasEditGroupModeManager(
        UiState uiState, UiStateCanvasEditGroup uiStateGroup)
    {
        CanvasSize = new UiStateManagerCanvasEditGroupModeCanvasSize(
            uiState, uiStateGroup);
    }
}
