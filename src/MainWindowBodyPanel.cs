/*
 * Hosts the main window body and passes focus and key input on to its view model. Gaining focus
 * notifies the view model, and a DefocusAgent child pulls focus back to this panel when it fires.
 * Each key handler passes the event on only while the UI state grants key input permission.
 */
namespace SpriteEditor;

internal class MainWindowBodyPanel : InteractivePanel
{
    private readonly MainWindowBodyViewModel vm;
    private readonly SpriteEditor.Windows.UiStateService uiState;
    private DefocusAgent defocusAgent;
    public MainWindowBodyPanel(MainWindowBodyViewModel vm, SpriteEditor.Windows.UiStateService uiState)
    {
        this.vm = vm;
        this.uiState = uiState;
        DoubleBuffered = true;
        // The agent is a child control, so its defocus event can return focus to the body, which
        // then calls vm.Focus through OnGotFocus.
        defocusAgent = new DefocusAgent(false);
        defocusAgent.EvDefocus += onDefocus;
        Controls.Add(defocusAgent);
    }
    private void onDefocus()
    {
        Focus();
    }
    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        vm.Focus();
    }
    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
    }
    protected override void OnModifierKeyDown(EditorKeyEventArgs e)
    {
        base.OnModifierKeyDown(e);
        // Base handling still runs first; only the view model call is skipped while key input is
        // not permitted.
        if (uiState.KeyInputPermission)
        {
            vm.ModifierKeyDown(e);
        }
    }
    protected override void OnModifierKeyUp(EditorKeyEventArgs e)
    {
        base.OnModifierKeyUp(e);
        if (uiState.KeyInputPermission)
        {
            vm.ModifierKeyUp(e);
        }
    }
    protected override void OnNavigationKeyDown(EditorKeyEventArgs e)
    {
        base.OnNavigationKeyDown(e);
        if (uiState.KeyInputPermission)
        {
            vm.NavigationKeyDown(e);
        }
    }
    protected override void OnNavigationKeyUp(EditorKeyEventArgs e)
    {
        base.OnNavigationKeyUp(e);
        if (uiState.KeyInputPermission)
        {
            vm.NavigationKeyUp(e);
        }
    }
    protected override void OnShortcutKeyDown(EditorKeyEventArgs e)
    {
        base.OnShortcutKeyDown(e);
        if (uiState.KeyInputPermission)
        {
            vm.ShortcutKeyDown(e);
        }
    }
}
