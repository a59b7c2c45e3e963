
/*
 * Holds the tool menu state: the enabled flag tracks whether the editor is in Normal mode, the
 * current tool can be read and set, and changes to the flags and the tool are relayed as events.
 */
namespace SpriteEditor;



internal class UiStateManagerToolMenu
{
    public UiStateManagerToolMenu(UiState uiState)
    {
        this.uiState = uiState;

        uiState.EvEditorModeChanged += setEnabled;
        uiState.ToolMenu.Enabled.EvChanged += () => EvEnabledChanged();
        uiState.ToolMenu.IsOperationInProgress.EvChanged += () => EvIsOperationInProgressChanged();
        uiState.ToolMenu.CurrentTool.EvChanged += () => EvCurrentToolChanged();

        setEnabled();
    }

    private UiState uiState;



    public bool Enabled => uiState.ToolMenu.Enabled.Value;
    public bool IsOperationInProgress => uiState.ToolMenu.IsOperationInProgress.Value;
    public Tools CurrentTool => uiState.ToolMenu.CurrentTool.Value;

    public event Action EvEnabledChanged = delegate { };
    public event Action EvIsOperationInProgressChanged = delegate { };
    public event Action EvCurrentToolChanged = delegate { };



    /// <summary>
    /// Unlike the palette's SetCurrentTool, this applies in any editor mode.
    /// </summary>
    public void SetCurrentTool(Tools tool) => uiState.ToolMenu.CurrentTool.Value = tool;
    /// <summary>
    /// True only for the rectangular and elliptical marquee tools; any other tool gives false.
    /// </summary>
    public bool CanCurrentToolMoveMarquee()
    {
        var tool = uiState.ToolMenu.CurrentTool.Value;
        return (tool == Tools.rectangular_marquee || tool == Tools.elliptical_marquee);
    }



    private void setEnabled()
    {
        this.uiState.ToolMenu.Enabled.Value = (uiState.EditorMode == UiStateEditorModeType.Normal);
    }
}
