
/*
 * Bundles one group's mode, canvas slot, canvas list, mode manager, workspace and tab list under a
 * fixed ID. Slot changes are re-raised with the group as the sender, and KeyDown and KeyUp just
 * pass key events on to subscribers.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroup
{
    public readonly int ID;
    public readonly EmittingObject<UiStateCanvasEditGroupModeType> Mode;
    public readonly CanvasSlot Slot;
    
    public readonly UiStateCanvasEditGroupCanvasList CanvasList;
    public readonly UiStateCanvasEditGroupModeManager Modes;
    public readonly UiStateCanvasEditGroupWorkspace Workspace;
    public readonly UiStateCanvasEditGroupTabList TabList;

    /// <summary>
    /// Reads through the slot, so it follows whatever canvas the slot currently holds.
    /// </summary>
    public ICanvas Canvas => this.Slot.Canvas;

    /// <summary>
    /// Every event starts with an empty handler, so raising it never needs a null check, even
    /// without subscribers.
    /// </summary>
    public event Action<UiStateCanvasEditGroup> EvCurrentCanvasChanged = (UiStateCanvasEditGroup a) => { };

    public event Action<EditorKeyEventArgs> EvKeyDown = (EditorKeyEventArgs a) => { };
    public event Action<EditorKeyEventArgs> EvKeyUp = (EditorKeyEventArgs a) => { };

    public UiStateCanvasEditGroup(int hash)
    {
        this.ID = hash;
        this.Mode = new(UiStateCanvasEditGroupModeType.Disabled);
        this.Slot = new();
        
        this.CanvasList = new();
        this.Workspace = new();
        this.TabList = new();
        this.Modes = new();

        this.Slot.EvChanged += () =>
        {
            this.EvCurrentCanvasChanged(this);
        };
    }

    public void KeyDown(EditorKeyEventArgs e)
    {
        this.EvKeyDown(e);
    }

    public void KeyUp(EditorKeyEventArgs e)
    {
        this.EvKeyUp(e);
    }
}
