namespace SpriteEditor;

/// <summary>
/// Undoable changes to the canvas as a whole: its size and its kind of animation.
/// </summary>
internal class CanvasFacadeCommandBasis
{
    public event EventCanvas EvResized = a => { };

    private readonly CanvasModels models;
    private readonly CanvasGeneralCommandProvider cmdProvider;

    public CanvasFacadeCommandBasis(ICanvas canvas, CanvasModels models, CanvasServices services)
    {
        this.models = models;
        cmdProvider = services.CommandProvider;
        models.State.EvResized += () => EvResized(canvas);
    }

    /// <summary>
    /// Moves each edge out by its amount; the result must keep at least one pixel each way.
    /// </summary>
    public void Resize(int left, int top, int right, int bottom)
    {
        var size = models.State.Size;
        if (size.Width + left + right < 1 || size.Height + top + bottom < 1) return;
        if (left == 0 && top == 0 && right == 0 && bottom == 0) return;

        // The selection is landed and dropped first, since it would not fit the new canvas.
        var cmd1 = cmdProvider.FinishMarqueeFloating_LandAndDisable();
        var cmd2 = new CanvasCommandResizeCanvas(models, left, top, right, bottom);
        models.CommandExecutor.DoRange(cmd1.Concat(new ICanvasCommand[] { cmd2 }).ToArray());
    }

    public void SetAnimationType(CanvasAnimationType type)
    {
        if (type != models.State.AnimationType)
            models.CommandExecutor.Do(new CanvasCommandSetAnimationType(models, type));
    }
}
