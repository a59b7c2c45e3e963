/*
 * Builds and holds the application's view models from one pair of model and service providers. The
 * OS, launch, main window, sub-window, modal and dialog view models are created once in the
 * constructor and shared for the provider's lifetime. Panel view models come from the Create
 * methods, and each call returns a new instance, which is why models and services are kept in
 * fields.
 */
namespace SpriteEditor;

class ViewModelProvider
{
    public readonly OperationSystemViewModel OS;

    public readonly LaunchWindowViewModel LaunchWindow;

    public readonly MainWindowViewModel MainWindow;

    public readonly MainWindowHeaderViewModel MainWindowHeader;

    public readonly MainWindowBodyViewModel MainWindowBody;

    public readonly MainWindowFooterViewModel MainWindowFooter;

    public readonly SubWindowViewModel SubWindow;

    public readonly ModalWindowViewModel ModalWindow;

    public readonly DialogViewModel Dialog;
    public readonly NormalDialogViewModel NormalDialog;

    private ModelProvider models;
    private ServiceProvider services;

    public ViewModelProvider(ModelProvider models, ServiceProvider services)
    {
        this.models = models;
        this.services = services;

        // Every eagerly built view model receives the same two providers, so they all work against
        // one shared set of models and services.
        this.OS = new(models, services);

        this.LaunchWindow = new(models, services);

        this.MainWindow = new(models, services);
        this.MainWindowHeader = new(models, services);
        this.MainWindowBody = new(models, services);
        this.MainWindowFooter = new(models, services);

        this.SubWindow = new(models, services);

        this.ModalWindow = new(models, services);

        this.Dialog = new(models, services);

        this.NormalDialog = new(models, services);

    }

    /// <summary>
    /// The provider keeps no reference to what it creates, so two panels get independent view
    /// models and the caller holds each one.
    /// </summary>
    public CanvasEditViewModel CreateCanvasEdit() => new(models, services);
    public ColorPickerViewModel CreateColorPicker() => new(models, services);
    public PaletteViewModel CreatePalette() => new(models, services);
    public ToolMenuViewModel CreateToolMenu() => new(models, services);
    public ToolOptionViewModel CreateToolOption() => new(models, services);
    public LayerListViewModel CreateLayerList() => new(models, services);
    public FrameAnimationViewModel CreateFrameAnimation() => new(models, services);
    public SpriteAnimationViewModel CreateSpriteAnimation() => new(models, services);
    public SpriteAnimationPlayerViewModel CreateSpriteAnimationPlayer() => new(models, services);
    public PreviewViewModel CreatePreview() => new(models, services);
}
