/*
 * Exposes the current canvas slot and its canvas, and adds the canvas's full file path to the
 * session's recent files whenever the current canvas is saved.
 */
namespace SpriteEditor;


internal class UiStateManagerCurrentCanvas
{
    private UiState uiState;
    private ModelProvider models;

    public ReadOnlyCanvasSlot Slot
    {
        get
        {
            return this.uiState.CurrentCanvas;
        }
    }

    public ICanvas? Canvas
    {
        get
        {
            return this.uiState.CurrentCanvas.Canvas;
        }
    }

    public UiStateManagerCurrentCanvas(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        this.models = models;

        this.uiState.CurrentCanvas.EvSaved += this.onCurrentCanvasSaved;
    }

    /// <summary>
    /// The null-forgiving operator means a save event must only arrive while the slot holds a
    /// canvas.
    /// </summary>
    private void onCurrentCanvasSaved()
    {
        models.Session.File.AddRecentFiles(uiState.CurrentCanvas.Canvas!.FilePath.FullPath);
    }
}
