/*
 * Backs the grid-size dialog. It snapshots the current canvas's grid visibility and size when the
 * dialog opens, applies edits to that canvas as they are made, and restores the snapshot on
 * cancel. Init must run before Finalize, because Finalize rolls back to the values Init captured.
 * The two calls also bracket the UI state manager's grid-size Start and End. Every canvas access
 * is skipped when the slot holds no canvas.
 */
using System.Drawing;

namespace SpriteEditor;

class SubWindowGridSizeViewModel {
    public readonly ThemeProvidingService Theme;
    public readonly SubWindowGridSizeViewModelProperties Properties;
    public Point InitialLocation => session.Windows.SubGridSize.Location;
    public bool OriginalGridVisible { get; private set; }
    public Size OriginalGridSize { get; private set; }
    EditorSession session;
    UiStateManager uiStateManager;
    /// <summary>
    /// The slot is taken once at construction, but its Canvas is read again on each call.
    /// </summary>
    ReadOnlyCanvasSlot current;

    public SubWindowGridSizeViewModel(ModelProvider models, ServiceProvider services) {
        session = models.Session;
        uiStateManager = services.UiStateManager;
        current = services.UiStateManager.CurrentCanvas.Slot;
        Theme = services.Theme;
        Properties = new SubWindowGridSizeViewModelProperties(models, services);
    }

    public void Init() {
        if(current.Canvas != null) {
            OriginalGridVisible = current.Canvas.GridVisible;
            OriginalGridSize = current.Canvas.GridSize;
        }
        uiStateManager.SubWindow.GridSize.Start();
    }

    public void Finalize(bool ok, Point location) {
        if(ok == false) {
            if(current.Canvas != null) {
                current.Canvas.GridVisible = OriginalGridVisible;
                current.Canvas.GridSize = OriginalGridSize;
            }
        }
        uiStateManager.SubWindow.GridSize.End();
        // The window position is saved whether or not the dialog was accepted.
        session.Windows.SubGridSize.Location = location;
    }

    public void SetGridVisible(bool visible) {
        if(current.Canvas != null) {
            current.Canvas.GridVisible = visible;
        }
    }

    public void SetGridSize(Size size) {
        if(current.Canvas != null) {
            current.Canvas.GridSize = size;
        }
    }
}
