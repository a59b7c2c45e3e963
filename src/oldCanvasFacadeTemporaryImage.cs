namespace SpriteEditor;

/// <summary>
/// The older face of the temporary image, kept for listeners that still use it: it raises the
/// same clear and render notices as CanvasFacadeTemporaryImage.
/// </summary>
internal class oldCanvasFacadeTemporaryImage
{
    public event Action EvCleared = () => { };
    public event EventCanvas EvRendered = a => { };

    public oldCanvasFacadeTemporaryImage(ICanvas canvas, CanvasModels models)
    {
        models.TemporaryImage.EvCleared += () => EvCleared();
        models.TemporaryImage.EvRendered += () => EvRendered(canvas);
    }
}
