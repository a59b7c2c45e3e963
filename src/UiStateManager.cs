/*
 * Builds and owns the whole UI state layer: a single UiState instance and a UiStateOperator over
 * it, from which each per-area manager (canvas, windows, tools, palette, layers, animation,
 * footer) is constructed and exposed as a read-only field. Every manager shares that same UiState,
 * so a change made through one is visible to all that read it. The editor mode lives in UiState;
 * SetMode routes changes through the operator, and the resulting mode-change notification is
 * relayed outward as EvModeChanged.
 */
namespace SpriteEditor;

internal class UiStateManager
{
    public readonly UiStateManagerModeProvider Modes;
    public readonly UiStateManagerCurrentCanvas CurrentCanvas;
    public readonly UiStateManagerCanvasCollection CanvasCollection;
    public readonly UiStateManagerEditorActionAvailability EditorActionAvailability;
    public readonly UiStateManagerLayout Layout;
    public readonly UiStateManagerMainWindow MainWindow;
    public readonly UiStateManagerSubWindow SubWindow;
    public readonly UiStateManagerModalWindow ModalWindow;
    public readonly UiStateManagerDialog Dialog;
    public readonly UiStateManagerCanvasEdit CanvasEdit;
    public readonly UiStateManagerToolMenu ToolMenu;
    public readonly UiStateManagerToolOption ToolOption;
    public readonly UiStateManagerColorPicker ColorPicker;
    public readonly UiStateManagerPalette Palette;
    public readonly UiStateManagerLayerList LayerList;
    public readonly UiStateManagerAnimation Animation;
    public readonly UiStateManagerFrameAnimation FrameAnimation;
    public readonly UiStateManagerSpriteAnimation SpriteAnimation;
    public readonly UiStateManagerSpriteAnimationPlayer SpriteAnimationPlayer;
    public readonly UiStateManagerMainWindowFooter MainWindowFooter;

    /// <summary>
    /// The one UiState shared by every sub-manager; it is created once in the constructor and
    /// passed by reference, and this class never replaces it.
    /// </summary>
    private UiState uiState;
    private UiStateOperator op;

    public event Action? EvSavingSettingsFinalization;

    public UiStateEditorModeType Mode
    {
        get { return this.uiState.EditorMode; }
    }

    /// <summary>
    /// Starts with a no-op handler so it can be raised without a null check, unlike
    /// EvSavingSettingsFinalization.
    /// </summary>
    public event Action EvModeChanged = () => { };

    public float DpiScale
    {
        get { return this.uiState.DpiScale; }
    }

    public UiStateManager(
        ModelProvider models,
        LanguageProvidingService language,
        IoService io,
        ClipboardService clipboard,
        CanvasBaseSettingsProvider canvasBaseSettings
    )
    {
        // UiState must exist first: it takes the DPI scale from the models, and the operator and
        // every manager below are built on it.
        this.uiState = new UiState(models.Dpi.Scale);
        this.op = new UiStateOperator(this.uiState, models);

        // Some of these constructors (LayerList, Palette, ToolMenu, ToolOption) read UiState's
        // editor mode, and some the current canvas, straight away to set their initial enabled
        // flags, so UiState must already hold those values.
        this.Modes = new UiStateManagerModeProvider(this.uiState);
        this.CurrentCanvas = new UiStateManagerCurrentCanvas(this.uiState, models);
        this.CanvasCollection = new UiStateManagerCanvasCollection(this.uiState, this.op, models, io, canvasBaseSettings);
        this.EditorActionAvailability = new UiStateManagerEditorActionAvailability(this.uiState, models, clipboard);
        this.Layout = new UiStateManagerLayout(this.uiState, models);
        this.MainWindow = new UiStateManagerMainWindow(this.uiState, this.op);
        this.SubWindow = new UiStateManagerSubWindow(this.uiState, this.op);
        this.ModalWindow = new UiStateManagerModalWindow();
        this.Dialog = new UiStateManagerDialog(this.op);
        this.CanvasEdit = new UiStateManagerCanvasEdit(this.uiState, this.op, models);
        this.ToolMenu = new UiStateManagerToolMenu(this.uiState);
        this.ToolOption = new UiStateManagerToolOption(this.uiState, models);
        this.ColorPicker = new UiStateManagerColorPicker(this.uiState, this.op);
        this.Palette = new UiStateManagerPalette(this.uiState);
        this.LayerList = new UiStateManagerLayerList(this.uiState);
        this.Animation = new UiStateManagerAnimation(this.uiState, this.op);
        this.FrameAnimation = new UiStateManagerFrameAnimation(this.uiState, this.op);
        this.SpriteAnimation = new UiStateManagerSpriteAnimation(this.uiState, this.op);
        this.SpriteAnimationPlayer = new UiStateManagerSpriteAnimationPlayer(this.uiState, this.op);
        this.MainWindowFooter = new UiStateManagerMainWindowFooter(this.uiState, language);

        // Subscribed after all managers have added their own mode handlers; if UiState calls
        // handlers in subscription order, their enabled flags are already updated when
        // EvModeChanged listeners run.
        this.uiState.EvEditorModeChanged += () => this.EvModeChanged();
    }

    /// <summary>
    /// Goes through the operator instead of writing UiState directly; listeners learn of the change
    /// through the subscription made in the constructor.
    /// </summary>
    public void SetMode(UiStateEditorModeType mode)
    {
        this.op.SetMode(mode);
    }

    /// <summary>
    /// Raises the finalization event for any listeners; with no subscriber the call does nothing.
    /// </summary>
    public void EmitEvent_SavingSettingsFinalization()
    {
        EvSavingSettingsFinalization?.Invoke();
    }
}
