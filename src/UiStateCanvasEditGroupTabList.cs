
/*
 * Holds two flags, both starting false; UiStateCanvasEdit ORs IsOperationInProgress across groups.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupTabList
{
    public readonly EmittingObject<bool> Enabled;
    public readonly EmittingObject<bool> IsOperationInProgress;

    public UiStateCanvasEditGroupTabList()
    {
        this.Enabled = new(false);
        this.IsOperationInProgress = new(false);
    }
}
