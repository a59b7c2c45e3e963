namespace SpriteEditor.LayerFacade;

/// <summary>
/// Paper-only state: whether drawing is kept to the pixels that are already opaque.
/// </summary>
internal class LayerFacadeStatePaper
{
    public event Action<ICanvasLayer, bool> EvIsTransparentLocked = (a, b) => { };

    private readonly ICanvasLayer owner;
    private bool isTransparentLocked;

    public LayerFacadeStatePaper(ICanvasLayer owner)
    {
        this.owner = owner;
    }

    public bool IsTransparentLocked
    {
        get => isTransparentLocked;
        set
        {
            if (isTransparentLocked == value) return;
            isTransparentLocked = value;
            EvIsTransparentLocked(owner, value);
        }
    }
}
