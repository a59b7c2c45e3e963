/*
 * Holds an open picture: the model parts, the services built on them, the facades the editor goes
 * through, and view, preview, grid and file state kept only here. The constructor builds the
 * models first, then the services and facades over them, and then wires model events. Commands
 * make the canvas modified and trigger a rebuild. Marquee moves and palette colour changes only
 * mark pictures stale until the next Refresh. Saving and exporting are two calls each: a Setup
 * call that brings the pictures up to date before the data is read, and a Finalize call that
 * records where and how it was written.
 */
namespace SpriteEditor;

/// <summary>
/// An open picture: its model parts, the facades through which the editor reads and changes them,
/// and the view and file state kept with it. Every command run, undone or redone marks the
/// canvas modified and rebuilds what changed.
/// </summary>
internal class Canvas : ICanvas
{
    /// <summary>
    /// Each event starts with an empty handler, so raising it needs no null check even when nobody
    /// subscribed.
    /// </summary>
    public event EventCanvas EvIsModifiedChanged = a => { };
    public event EventCanvas EvFilePathChanged = a => { };
    public event EventCanvas<PointF> EvViewPositionChanged = (a, b) => { };
    public event EventCanvas<float> EvViewScaleChanged = (a, b) => { };
    public event EventCanvas EvViewFlipHChanged = a => { };
    public event EventCanvas EvViewFlipVChanged = a => { };
    public event EventCanvas<Size> EvGridSizeChanged = (a, b) => { };
    public event EventCanvas EvGridVisibleChanged = a => { };
    public event EventCanvas EvAnimationTypeChanged = a => { };
    public event EventCanvas EvFrameAnimationSpeedChanged = a => { };
    public event EventCanvas EvSpriteViewScaleChanged = a => { };
    public event EventCanvas EvPreviewPositionChanged = a => { };
    public event EventCanvas EvPreviewScaleChanged = a => { };
    public event EventCanvas EvPreviewLockedChanged = a => { };
    public event EventCanvas EvRefreshed = a => { };
    public event EventCanvas EvMainRefreshed = a => { };
    public event EventCanvas EvSaved = a => { };

    private readonly CanvasModels models;
    private readonly CanvasServices services;

    private FilePath filePath = new FilePath("");
    private PointF viewPosition;
    private float viewScale = 1f;
    private bool viewFlipH;
    private bool viewFlipV;
    private Size gridSize = new Size(16, 16);
    private bool gridVisible;
    private float animationSpeed = IntermediateData.DEFAULT_ANIMATION_SPEED;
    private float spriteViewScale = 1f;
    private PointF previewPosition;
    private float previewScale = 1f;
    private bool previewLocked;
    private bool isModified;

    /// <summary>
    /// The order matters: services and facades take the models, so the models must exist before
    /// either is built.
    /// </summary>
    public Canvas(Size size, NztkColor[] palette, CanvasAnimationType animationType)
    {
        models = new CanvasModels(size, palette, animationType);
        services = new CanvasServices(models);
        // The view position is the canvas point at the centre of the view: a new canvas shows centred.
        viewPosition = previewPosition = new PointF(size.Width / 2f, size.Height / 2f);

        Settings = new CanvasFacadeSettings(models.Settings);
        Palette = new CanvasFacadePalette(this, models);
        // Only Layers and Cmd are given the services as well as the models.
        Layers = new CanvasFacadeLayerCollection(this, models, services);
        LayerSelector = new CanvasFacadeLayerSelector(this, models);
        Marquee = new CanvasFacadeMarquee(this, models);
        Frames = new CanvasFacadeFrameCollection(this, models);
        FrameSelector = new CanvasFacadeFrameSelector(this, models);
        SpriteFrames = new CanvasFacadeSpriteFrameCollection(this, models);
        SpriteFrameSelector = new CanvasFacadeSpriteFrameSelector(models);
        Cmd = new CanvasFacadeCommand(this, models, services);
        TemporaryImage = new CanvasFacadeTemporaryImage(this, models);
        oldTemporaryImage = new oldCanvasFacadeTemporaryImage(this, models);

        // Do, undo and redo all go to onCommandExecuted, so an undo also counts as a change.
        var exe = models.CommandExecutor;
        exe.EvDoExecuted += a => onCommandExecuted();
        exe.EvUndoExecuted += a => onCommandExecuted();
        exe.EvRedoExecuted += a => onCommandExecuted();

        // The floating pixels are drawn at the marquee, and the layers through the palette, so
        // either moving makes the pictures stale.
        models.Marquee.EvTranslated += reserveCurrentRoot;
        models.Marquee.EvBorderUpdated += reserveCurrentRoot;
        models.Palette.EvSurfaceColorsChanged += models.LayerCollection.ReserveAllPaperRefresh;
        // Any root may be rebuilt, but EvMainRefreshed fires only for the current one. With no
        // current root, the ?. comparison is false and nothing is raised.
        models.LayerCollection.EvRootRefreshed += (root, rect) =>
        {
            if (models.LayerSelector.CurrentRoot?.Hash == root) EvMainRefreshed(this);
        };
        // Changing the current root only raises EvRefreshed; nothing is rebuilt, because the other
        // root's picture is already kept.
        models.LayerSelector.EvCurrentRootChanged += root => EvRefreshed(this);
        models.State.EvAnimationTypeChanged += () => EvAnimationTypeChanged(this);
    }

    /// <summary>
    /// The model parts, for CanvasGenerator to fill in.
    /// </summary>
    internal CanvasModels Models => models;

    public void Dispose()
    {
        models.Dispose();
    }

    /// <summary>
    /// Only marks the root; the rebuild waits for the next Refresh. Nothing happens when there is
    /// no current root or its hash does not name a CanvasLayerRoot.
    /// </summary>
    private void reserveCurrentRoot()
    {
        var root = models.LayerSelector.CurrentRoot;
        if (root != null && models.LayerCollection.GetRootLayer(root.Hash) is CanvasLayerRoot r)
            r.ReserveRefresh();
    }

    /// <summary>
    /// EvIsModifiedChanged is raised only on the change from unmodified to modified, so ten
    /// commands in a row raise it once. Refresh runs for every command.
    /// </summary>
    private void onCommandExecuted()
    {
        if (!isModified)
        {
            isModified = true;
            EvIsModifiedChanged(this);
        }
        Refresh();
    }

    //--------Static info--------
    public CanvasId Id { get; set; } = CanvasId.Empty;

    public FilePath FilePath
    {
        get => filePath;
        set
        {
            // Setting the same path raises nothing and leaves HasBeenSaved alone. HasBeenSaved is
            // never cleared here, so a path to a file that does not exist keeps the old value.
            if (filePath == value) return;
            filePath = value;
            // A canvas opened from a file is stored there already, so Save writes it in place.
            if (System.IO.File.Exists(value.FullPath)) HasBeenSaved = true;
            EvFilePathChanged(this);
        }
    }

    public FilePath? ExportImagePath { get; set; }
    public float ExportScale { get; set; } = 1f;
    public string? ExportImageSequenceDirectoryPath { get; set; }
    public string? ExportImageSequenceBaseName { get; set; }
    public Size Size => models.State.Size;

    //--------View ctrl info--------
    public PointF ViewPosition
    {
        get => viewPosition;
        // Each view and preview setter follows this pattern: it assigns and raises its event only
        // when the value differs. For floats this is an exact comparison, so 1f to 1.0000001f
        // still counts as a change.
        set { if (viewPosition == value) return; viewPosition = value; EvViewPositionChanged(this, value); }
    }

    public float ViewScale
    {
        get => viewScale;
        set { if (viewScale == value) return; viewScale = value; EvViewScaleChanged(this, value); }
    }

    public bool ViewFlipH
    {
        get => viewFlipH;
        set { if (viewFlipH == value) return; viewFlipH = value; EvViewFlipHChanged(this); }
    }

    public bool ViewFlipV
    {
        get => viewFlipV;
        set { if (viewFlipV == value) return; viewFlipV = value; EvViewFlipVChanged(this); }
    }

    public Size GridSize
    {
        get => gridSize;
        set { if (gridSize == value) return; gridSize = value; EvGridSizeChanged(this, value); }
    }

    public bool GridVisible
    {
        get => gridVisible;
        set { if (gridVisible == value) return; gridVisible = value; EvGridVisibleChanged(this); }
    }

    public CanvasAnimationType AnimationType => models.State.AnimationType;

    public float AnimationSpeed
    {
        get => animationSpeed;
        set { if (animationSpeed == value) return; animationSpeed = value; EvFrameAnimationSpeedChanged(this); }
    }

    public float SpriteViewScale
    {
        get => spriteViewScale;
        set { if (spriteViewScale == value) return; spriteViewScale = value; EvSpriteViewScaleChanged(this); }
    }

    //--------Information--------
    public bool IsModified => isModified;
    public bool HasBeenSaved { get; private set; }

    /// <summary>
    /// The picture of the current root (the current frame).
    /// </summary>
    public IReadOnlyGLTexture32 ViewTexture => models.LayerCollection.GetViewTexture(models.LayerSelector.CurrentRoot!.Hash);

    /// <summary>
    /// Holds DateTime.Now.Ticks from SetTimeStamp, 0 after ClearTimeStamp, or the value read from a
    /// file.
    /// </summary>
    public long LayerCopyTimeStamp { get; private set; }

    //--------Reference:Preview window--------
    public PointF PreviewPosition
    {
        get => previewPosition;
        set { if (previewPosition == value) return; previewPosition = value; EvPreviewPositionChanged(this); }
    }

    public float PreviewScale
    {
        get => previewScale;
        set { if (previewScale == value) return; previewScale = value; EvPreviewScaleChanged(this); }
    }

    public bool PreviewLocked
    {
        get => previewLocked;
        set { if (previewLocked == value) return; previewLocked = value; EvPreviewLockedChanged(this); }
    }

    //--------Facades--------
    public CanvasFacadeSettings Settings { get; }
    public CanvasFacadePalette Palette { get; }
    public CanvasFacadeLayerCollection Layers { get; }
    public CanvasFacadeLayerSelector LayerSelector { get; }
    public CanvasFacadeMarquee Marquee { get; }
    public CanvasFacadeFrameCollection Frames { get; }
    public CanvasFacadeFrameSelector FrameSelector { get; }
    public CanvasFacadeSpriteFrameCollection SpriteFrames { get; }
    public CanvasFacadeSpriteFrameSelector SpriteFrameSelector { get; }
    public CanvasFacadeCommand Cmd { get; }
    public CanvasFacadeTemporaryImage TemporaryImage { get; }
    public oldCanvasFacadeTemporaryImage oldTemporaryImage { get; }

    //--------Setup--------
    /// <summary>
    /// Rebuilds the roots whose layers changed since the last refresh.
    /// </summary>
    public void Refresh()
    {
        // Hands the current model state to the layer collection, then raises EvRefreshed whether
        // or not any root needed rebuilding.
        models.LayerCollection.Refresh(models.GetRefreshArgs());
        EvRefreshed(this);
    }

    //--------Selectees--------
    /// <summary>
    /// Makes sure something is selected: the first frame when none is current, and the top layer
    /// of the current root when it has no current layer.
    /// </summary>
    public void SelectSomethings()
    {
        // -1 means no current frame. With zero frames, the selection stays at -1.
        if (models.FrameSelector.CurrentFrame == -1 && models.FrameCollection.Count > 0)
            models.FrameSelector.SetCurrentFrameIndex(0);

        var root = models.LayerSelector.CurrentRoot;
        if (root != null && root.CurrentLayer == -1)
        {
            // A root with no children keeps CurrentLayer at -1.
            var ids = models.LayerCollection.GetLayerChildrenIDs(root.Hash);
            if (ids.Length > 0) root.SetCurrentLayer(ids[0]);
        }
    }

    //--------File input/output--------
    /// <summary>
    /// Floating pixels are written onto their papers first, so the file holds them.
    /// </summary>
    public void SetupSaveProcess()
    {
        // Refresh must follow FinishFloating, so the pictures hold the placed pixels before the
        // save reads them.
        Cmd.Marquee.FinishFloating();
        Refresh();
    }

    public void FinalizeSaveProcess(FilePath filePath)
    {
        // This goes through the FilePath setter, so EvFilePathChanged fires only when the path
        // differs. HasBeenSaved is then set whether or not the file exists yet.
        FilePath = filePath;
        HasBeenSaved = true;
        // The modified flag is cleared and reported only if it was set. EvSaved is raised every
        // time, after the other changes.
        if (isModified)
        {
            isModified = false;
            EvIsModifiedChanged(this);
        }
        EvSaved(this);
    }

    public void SetupExportImageProcess()
    {
        Refresh();
    }

    /// <summary>
    /// Nothing is written here: the path and scale are only remembered for the next export.
    /// </summary>
    public void FinalizeExportImageProcess(FilePath filePath, float scale)
    {
        ExportImagePath = filePath;
        ExportScale = scale;
    }

    public void SetupExportImageSequenceProcess()
    {
        Refresh();
    }

    /// <summary>
    /// ExportScale is shared with the single-image export, so either export overwrites the other's
    /// scale.
    /// </summary>
    public void FinalizeExportImageSequenceProcess(string directoryPath, string fileBaseName, float scale)
    {
        ExportImageSequenceDirectoryPath = directoryPath;
        ExportImageSequenceBaseName = fileBaseName;
        ExportScale = scale;
    }

    public void SetTimeStamp()
    {
        LayerCopyTimeStamp = DateTime.Now.Ticks;
    }

    public void ClearTimeStamp()
    {
        LayerCopyTimeStamp = 0;
    }

    /// <summary>
    /// Sets the time stamp read from a file, for CanvasGenerator.
    /// </summary>
    internal void SetTimeStamp(long timeStamp)
    {
        // Unlike the parameterless public overload, this keeps a stored value rather than taking
        // the current time.
        LayerCopyTimeStamp = timeStamp;
    }
}
