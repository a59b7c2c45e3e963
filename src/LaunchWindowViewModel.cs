using System;

namespace SpriteEditor;

/// <summary>
/// Tells the launch window when a canvas was opened by any of its actions.
/// </summary>
class LaunchWindowViewModel : IDisposable
{
    public event Action? EvCanvasOpened;

    private GeneralMethodProvider methods;
    private EditorActionProvider actions;
    private UiStateManager uiStateManager;

    public LaunchWindowViewModel(ModelProvider models, ServiceProvider services)
    {
        this.methods = services.GeneralMethods;
        this.actions = services.EditorActions;
        this.uiStateManager = services.UiStateManager;

        // Any change to the current canvas slot counts as opened, whatever caused it.
        uiStateManager.CurrentCanvas.Slot.EvChanged += onCurrentCanvasChanged;
    }

    /// <summary>
    /// Unsubscribes so the shared slot stops holding this object after its window closes.
    /// </summary>
    public void Dispose()
    {
        uiStateManager.CurrentCanvas.Slot.EvChanged -= onCurrentCanvasChanged;
    }

    public void New() => actions.Do(Actions.new_canvas);
    public void NewFromClipboard() => actions.Do(Actions.new_canvas_from_clipboard);
    public void Open() => actions.Do(Actions.open_canvas);
    /// <summary>
    /// Goes through the general methods directly instead of the action table, since it needs a
    /// path.
    /// </summary>
    public void OpenRecent(string? filePath) => methods.OpenCanvas(filePath);

    private void onCurrentCanvasChanged()
    {
        this.EvCanvasOpened?.Invoke();
    }
}
