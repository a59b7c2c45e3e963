
/*
 * Holds the current group, possibly null, and raises EvCurrentChanged only when the reference
 * actually changes, so repeated Set or Clear calls stay silent.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupSelector
{
    public UiStateCanvasEditGroup? Current { get; private set; }

    public void Set(UiStateCanvasEditGroup group)
    {
        if (group != this.Current)
        {
            this.Current = group;
            this.EvCurrentChanged();
        }
    }

    public void Clear()
    {
        if (this.Current != null)
        {
            this.Current = null;
            this.EvCurrentChanged();
        }
    }

    public event Action EvCurrentChanged = () => { };
}
