namespace SpriteEditor;

/// <summary>
/// Helpers over the canvas models shared by the command facades.
/// </summary>
internal class CanvasServices
{
    public CanvasGeneralCommandProvider CommandProvider { get; }
    public CanvasGeneralMethodProvider MethodProvider { get; }

    public CanvasServices(CanvasModels models)
    {
        MethodProvider = new CanvasGeneralMethodProvider(models);
        CommandProvider = new CanvasGeneralCommandProvider(models);
    }
}
