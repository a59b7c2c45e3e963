/*
 * Holds the rows and wires each row's action objects to collection-level relays. SetItemSettings
 * attaches a row's actions and applies the shared style, and RemoveItemSettings detaches the same
 * four actions again. Anything subscribed to the collection's actions therefore hears every
 * current row without subscribing to rows one by one. The rename relay is defined here alongside
 * the collection.
 */
using System;

namespace SpriteEditor;

internal class SpriteAnimationListViewCollectionItemAction
{
    public event Action<IAdvancedListViewItem> EvRename = a => { };

    public void SetItemAction(SpriteAnimationListViewItemAction itemAction)
    {
        // Each call adds one subscription. Attaching the same action twice would relay each rename
        // twice, until it is removed twice.
        itemAction.EvRename += this.onItemActionRename;
    }

    public void RemoveItemAction(SpriteAnimationListViewItemAction itemAction)
    {
        itemAction.EvRename -= this.onItemActionRename;
    }

    private void onItemActionRename(IAdvancedListViewItem sender)
    {
        this.EvRename.Invoke(sender);
    }
}

internal class SpriteAnimationListViewItemCollection : AdvancedListViewItemCollection<
    SpriteAnimationListViewItem
>
{
    public AdvancedListViewCollectionItemActionDrag ItemActionDrag { get; }
    public AdvancedListViewCollectionItemActionMultiSelection ItemActionSelect { get; }
    public SpriteAnimationListViewCollectionItemAction ItemActionSpriteAnimation { get; }

    /// <summary>
    /// Setting the style pushes it to every current row. Rows added later receive it in
    /// SetItemSettings.
    /// </summary>
    public SpriteEditor.DataTransferObject.SqThemeContentSpriteListItem Style
    {
        get => this.style;
        set
        {
            this.style = value;

            foreach (var item in this.Items)
            {
                item.Style = this.style;
            }
        }
    }

    /// <summary>
    /// Starts as a new instance, so rows added before any theme binding already have a style to
    /// paint with.
    /// </summary>
    private SpriteEditor.DataTransferObject.SqThemeContentSpriteListItem style = new();

    public SpriteAnimationListViewItemCollection() : base()
    {
        this.ItemActionDrag = new();
        this.ItemActionSelect = new();
        this.ItemActionSpriteAnimation = new();
    }

    protected override void SetItemSettings(
        SpriteAnimationListViewItem item
    )
    {
        item.Style = this.style;

        this.ItemActionBase.SetItemAction(item.ActionBase);
        this.ItemActionDrag.SetItemAction(item.ActionDrag);
        this.ItemActionSelect.SetItemAction(item.ActionSelect);
        this.ItemActionSpriteAnimation.SetItemAction(item.ActionSpriteAnimation);
    }

    protected override void RemoveItemSettings(
        SpriteAnimationListViewItem item
    )
    {
        this.ItemActionBase.RemoveItemAction(item.ActionBase);
        this.ItemActionDrag.RemoveItemAction(item.ActionDrag);
        this.ItemActionSelect.RemoveItemAction(item.ActionSelect);
        this.ItemActionSpriteAnimation.RemoveItemAction(item.ActionSpriteAnimation);
    }
}
