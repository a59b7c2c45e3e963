/*
 * Raises EvRename with its owning item when Rename is called; the empty default handler lets
 * Invoke run with no subscribers.
 */
using System;

namespace SpriteEditor;

internal class SpriteAnimationListViewItemAction
{
    public event Action<IAdvancedListViewItem> EvRename = a => { };

    private IAdvancedListViewItem item;

    public SpriteAnimationListViewItemAction(
        IAdvancedListViewItem item
    )
    {
        this.item = item;
    }

    public void Rename()
    {
        this.EvRename.Invoke(this.item);
    }
}
