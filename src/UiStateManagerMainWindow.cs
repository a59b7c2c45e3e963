/*
 * Exposes main-window state from the shared UI state: the drawing-suspension flag, which can also
 * be set, and the focused panel. Changes to either are raised again as events of this class.
 * RequestToQuit only raises EvRequestToQuit, while Quit leaves the sprite animation modes and
 * reports whether the editor is back in Normal mode.
 */
namespace SpriteEditor;


internal class UiStateManagerMainWindow
{
    private UiState uiState;
    private UiStateOperator op;

    public event Action? EvRequestToQuit;
    public event Action? EvIsSuspendingDrawingChanged;
    public event Action? EvFocusedPanelChanged;

    public bool IsSuspendingDrawing
    {
        get { return this.uiState.MainWindow.IsSuspendingDrawing.Value; }
        set { this.uiState.MainWindow.IsSuspendingDrawing.Value = value; }
    }

    public FocusedPanelType FocusedPanel
    {
        get { return this.uiState.MainWindow.FocusedPanel.Value; }
    }

    public UiStateManagerMainWindow(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;

        this.uiState.MainWindow.IsSuspendingDrawing.EvChanged += () => this.EvIsSuspendingDrawingChanged?.Invoke();
        this.uiState.MainWindow.FocusedPanel.EvChanged += () => this.EvFocusedPanelChanged?.Invoke();
    }

    public void RequestToQuit()
    {
        this.EvRequestToQuit?.Invoke();
    }

    public bool Quit()
    {
        // In Normal mode Quit returns true at once. In any other mode that is not a sprite mode,
        // such as FrameAnimationPlay or a sub-window, it returns false without changing anything.
        if (this.uiState.EditorMode == UiStateEditorModeType.SpriteAnimationPlayOnCanvas)
        {
            this.op.SpriteAnimationPlayer.ForceQuitMode_SpriteAnimationPlayOnCanvas();
        }
        else if (this.uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame)
        {
            this.op.SpriteAnimation.ForceQuitMode_SpriteAnimationAddFrame();
        }

        return this.uiState.EditorMode == UiStateEditorModeType.Normal;
    }

    public void Focus(FocusedPanelType type)
    {
        this.uiState.MainWindow.FocusedPanel.Value = type;
    }
}
