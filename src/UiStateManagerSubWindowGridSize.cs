/*
 * Only switches the editor into SubWindowGridSize mode on Start and back to Normal on End; the
 * grid values themselves are not handled here.
 */
namespace SpriteEditor;


internal class UiStateManagerSubWindowGridSize
{
    private UiState uiState;
    private UiStateOperator op;

    public UiStateManagerSubWindowGridSize(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;
    }

    public void Start()
    {
        this.op.SetMode(UiStateEditorModeType.SubWindowGridSize);
    }

    public void End()
    {
        this.op.SetMode(UiStateEditorModeType.Normal);
    }
}
