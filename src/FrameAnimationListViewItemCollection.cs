/*
 * Holds the frame rows and registers each row's actions with the collection-wide action objects as
 * rows enter and leave. It also keeps one style and pushes it to every row.
 */
namespace SpriteEditor;

internal class FrameAnimationListViewItemCollection : AdvancedListViewItemCollection<FrameAnimationListViewItem>
{
    public AdvancedListViewCollectionItemActionDrag ItemActionDrag { get; }
    public AdvancedListViewCollectionItemActionMultiSelection ItemActionSelect { get; }
    public SpriteAnimationListViewCollectionItemAction ItemActionFrameAnimation { get; }

    public SpriteEditor.DataTransferObject.SqThemeContentFrameListItem Style
    {
        get => this.style;
        // Sets the new style on rows already held; rows added later get it in SetItemSettings.
        set
        {
            this.style = value;

            foreach (var item in this.Items)
            {
                item.Style = this.style;
            }
        }
    }

    private SpriteEditor.DataTransferObject.SqThemeContentFrameListItem style = new();

    public FrameAnimationListViewItemCollection() : base()
    {
        this.ItemActionDrag = new();
        this.ItemActionSelect = new();
        this.ItemActionFrameAnimation = new();
    }

    /// <summary>
    /// Gives an added row the current style and registers each of its four actions with the
    /// matching collection action.
    /// </summary>
    protected override void SetItemSettings(FrameAnimationListViewItem item)
    {
        item.Style = this.style;

        this.ItemActionBase.SetItemAction(item.ActionBase);
        this.ItemActionDrag.SetItemAction(item.ActionDrag);
        this.ItemActionSelect.SetItemAction(item.ActionSelect);
        this.ItemActionFrameAnimation.SetItemAction(item.ActionFrameAnimation);
    }

    /// <summary>
    /// Undoes the four registrations from SetItemSettings; the row keeps its style.
    /// </summary>
    protected override void RemoveItemSettings(FrameAnimationListViewItem item)
    {
        this.ItemActionBase.RemoveItemAction(item.ActionBase);
        this.ItemActionDrag.RemoveItemAction(item.ActionDrag);
        this.ItemActionSelect.RemoveItemAction(item.ActionSelect);
        this.ItemActionFrameAnimation.RemoveItemAction(item.ActionFrameAnimation);
    }
}
