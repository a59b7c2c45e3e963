/*
 * Keeps the color picker state in step with the current canvas and editor mode. It recomputes on
 * mode change, canvas change or emptying, main color index change and palette color change.
 */
namespace SpriteEditor;

internal class UiStateOperatorColorPicker
{
    UiState uiState;

    public UiStateOperatorColorPicker(UiState uiState)
    {
        this.uiState = uiState;

        uiState.EvEditorModeChanged += updateState;
        uiState.CurrentCanvas.EvChanged += updateState;
        uiState.CurrentCanvas.EvEmptied += updateState;
        uiState.CurrentCanvas.EvMainColorIndexChanged += updateState;
        uiState.CurrentCanvas.EvRealPaletteColorChanged += (x, y) => { updateState(); };
    }

    private void updateState()
    {
        var canvas = uiState.CurrentCanvas.Canvas;

        bool isNormalMode = uiState.EditorMode == UiStateEditorModeType.Normal;

        // The picker is usable only with a canvas open in Normal mode.
        uiState.ColorPicker.Enabled.Value = canvas != null && isNormalMode;

        if (canvas != null)
        {
            if (uiState.ColorPicker.CurrentTarget.Value == ColorPickerTargetType.MainColor)
            {
                uiState.ColorPicker.CurrentColor.Value = canvas.Palette.GetMainColor();
                // Palette index 0 cannot be edited, so CanModify is false whenever the targeted
                // main or sub index is 0. A target other than these two leaves the color and the
                // flag unchanged.
                uiState.ColorPicker.CanModify.Value = canvas.Palette.MainColorIndex != 0;
            }
            else if (uiState.ColorPicker.CurrentTarget.Value == ColorPickerTargetType.SubColor)
            {
                uiState.ColorPicker.CurrentColor.Value = canvas.Palette.GetSubColor();
                uiState.ColorPicker.CanModify.Value = canvas.Palette.SubColorIndex != 0;
            }
        }
        else
        {
            // With no canvas, the picker shows transparent and blocks edits.
            uiState.ColorPicker.CurrentColor.Value = BrabeniaColor.Transparent;
            uiState.ColorPicker.CanModify.Value = false;
        }
    }
}
