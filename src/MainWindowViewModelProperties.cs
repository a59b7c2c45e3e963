/*
 * Copies the main window's drawing-suspension flag from UiStateManager into a bindable boolean. It
 * seeds the value at construction and refreshes it on each EvIsSuspendingDrawingChanged.
 */
namespace SpriteEditor;

class MainWindowViewModelProperties
{
    private UiStateManager uiStateManager;

    public readonly BindingObject<bool> IsSuspendingDrawing = new();

    public MainWindowViewModelProperties(ModelProvider models, ServiceProvider services)
    {
        this.uiStateManager = services.UiStateManager;

        uiStateManager.MainWindow.EvIsSuspendingDrawingChanged += setSuspendingDrawing;

        this.setSuspendingDrawing();
    }

    private void setSuspendingDrawing()
    {
        IsSuspendingDrawing.SetValue(uiStateManager.MainWindow.IsSuspendingDrawing);
    }
}
