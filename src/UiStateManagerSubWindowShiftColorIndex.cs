/*
 * Only switches the editor into SubWindowShiftColorIndex mode on Start and back to Normal on End;
 * the index shift itself is not handled here.
 */
namespace SpriteEditor;


internal class UiStateManagerSubWindowShiftColorIndex
{
    private UiState uiState;
    private UiStateOperator op;

    public UiStateManagerSubWindowShiftColorIndex(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;
    }

    public void Start()
    {
        this.op.SetMode(UiStateEditorModeType.SubWindowShiftColorIndex);
    }

    public void End()
    {
        this.op.SetMode(UiStateEditorModeType.Normal);
    }
}
