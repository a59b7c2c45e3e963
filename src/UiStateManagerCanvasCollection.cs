/*
 * Wraps the canvas collection held in the shared UI state and keeps each canvas's settings in step
 * with the base settings provider. A canvas that enters the collection gets the base values copied
 * onto its Settings before EvCanvasAdded is raised. A change to the base settings copies them onto
 * every open canvas again. Adding and closing go through the UI state operator, which also
 * maintains the canvas edit groups, while lookups read the collection directly.
 */
namespace SpriteEditor;

internal class UiStateManagerCanvasCollection
{
    private UiState uiState;
    private UiStateOperator op;
    private ModelProvider models;
    private EditorLanguage language;
    private IoService io;
    private CanvasBaseSettingsProvider canvasBaseSettings;

    public event Action? EvCanvasAdded;

    public UiStateManagerCanvasCollection(UiState uiState, UiStateOperator op, ModelProvider models, IoService io, CanvasBaseSettingsProvider canvasBaseSettings)
    {
        this.uiState = uiState;
        this.op = op;
        this.models = models;
        this.language = models.Language;
        this.io = io;
        this.canvasBaseSettings = canvasBaseSettings;

        // The base values are copied rather than shared, so each change has to be pushed to every
        // open canvas again.
        canvasBaseSettings.EvChanged += resetAllCanvasSettings;

        // Settings are applied before EvCanvasAdded fires, so its listeners see the new canvas
        // already configured.
        uiState.CanvasCollection.EvAdded += (ICanvas canvas) =>
        {
            setCanvasSettings(canvas);
            this.EvCanvasAdded?.Invoke();
        };
    }


    private void resetAllCanvasSettings()
    {
        foreach (var c in uiState.CanvasCollection.GetAllCanvases())
        {
            setCanvasSettings(c);
        }
    }

    /// <summary>
    /// Copies seven base values onto the canvas; any setting not listed here keeps the canvas's own
    /// value.
    /// </summary>
    private void setCanvasSettings(ICanvas canvas)
    {
        canvas.Settings.LayerDefaultName = canvasBaseSettings.LayerDefaultName;
        canvas.Settings.FolderDefaultName = canvasBaseSettings.FolderDefaultName;
        canvas.Settings.FrameDefaultName = canvasBaseSettings.FrameDefaultName;
        canvas.Settings.CopyText = canvasBaseSettings.CopyText;
        canvas.Settings.UndoLimit = canvasBaseSettings.UndoLimit;
        canvas.Settings.SpriteThumbnailSize = canvasBaseSettings.SpriteThumbnailSize;
        canvas.Settings.MarqueeTransparentMode = canvasBaseSettings.MarqueeTransparentMode;
    }

    public ICanvas Get(int hash)
    {
        return uiState.CanvasCollection.Get(hash);
    }

    public IEnumerable<ICanvas> GetAllCanvases()
    {
        return uiState.CanvasCollection.GetAllCanvases();
    }

    public bool IsCanvasOpen(string filePath)
    {
        return uiState.CanvasCollection.IsCanvasOpen(filePath);
    }

    /// <summary>
    /// The canvas must be in the collection and in a group before it can be made the current canvas
    /// of that group, so these two calls keep this order.
    /// </summary>
    public void AddCanvas(ICanvas canvas)
    {
        this.op.AddCanvasToCollection(canvas);
        this.op.CanvasEdit.SetCurrentCanvasInGroup(canvas.ID);
    }

    public void CloseCanvas(int canvasID)
    {
        this.op.CloseCanvas(canvasID);
    }
}
