namespace SpriteEditor.LayerFacade;

/// <summary>
/// Folder-only state: whether the folder shows its contents in the layer list.
/// </summary>
internal class LayerFacadeStateFolder
{
    public event Action<ICanvasLayer, bool> EvIsOpenChanged = (a, b) => { };

    private readonly ICanvasLayer owner;
    private bool isOpen = true;

    public LayerFacadeStateFolder(ICanvasLayer owner)
    {
        this.owner = owner;
    }

    public bool IsOpen
    {
        get => isOpen;
        set
        {
            if (isOpen == value) return;
            isOpen = value;
            EvIsOpenChanged(owner, value);
        }
    }
}
