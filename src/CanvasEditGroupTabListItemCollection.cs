/*
 * Keeps the tab items in order and pushes the shared tab style, tooltip style and base color onto
 * each of them. It also forwards every item's events as one set of collection events. Add and
 * Insert give an item the current styles and connect its handlers, and Remove disconnects them.
 * Setting a style later applies it again to every item it holds. UpdateItems refreshes each item's
 * info and reorders the items to match the given info sequence. Items that the sequence does not
 * mention stay at the end.
 */
using SpriteEditor.DataTransferObject;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasEditGroupTabListItemCollection
{
    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public SqThemeContentCanvasTab Style
    {
        get
        {
            return style;
        }
        set
        {
            style = value;
            foreach (CanvasEditGroupTabListItem item in items)
            {
                item.Style = value;
            }
        }
    }
    public SqStyleBox ToolTipStyle
    {
        get
        {
            return toolTipStyle;
        }
        set
        {
            toolTipStyle = value;
            foreach (CanvasEditGroupTabListItem item in items)
            {
                item.ToolTipStyle = value;
            }
        }
    }
    public Color BaseColor
    {
        set
        {
            baseColor = value;
            foreach (CanvasEditGroupTabListItem item in items)
            {
                item.BaseColor = value;
            }
        }
    }

    public event Action<CanvasEditGroupTabListItem> EvItemMouseDown = x => { };
    public event Action<CanvasEditGroupTabListItem> EvItemMouseDownRight = x => { };
    public event Action<CanvasEditGroupTabListItem> EvItemCloseButtonClicked = x => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragStart = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragMove = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvItemDragEnd = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem> EvItemDragCancel = x => { };

    private SqThemeContentCanvasTab style = new();
    private SqStyleBox toolTipStyle = new();
    private Color baseColor = Color.White;

    /// <summary>
    /// The order of this list is the tab order the layout and the view model use; it is separate
    /// from the order of the parent's Controls.
    /// </summary>
    private List<CanvasEditGroupTabListItem> items = new();

    /// <summary>
    /// The index must be from 0 to Count, or List.Insert throws ArgumentOutOfRangeException.
    /// </summary>
    public void Insert(int index, CanvasEditGroupTabListItem item)
    {
        item.Style = style;
        item.ToolTipStyle = toolTipStyle;
        item.BaseColor = baseColor;
        setItemEvents(item);
        items.Insert(index, item);
    }

    public void Add(CanvasEditGroupTabListItem item)
    {
        item.Style = style;
        item.ToolTipStyle = toolTipStyle;
        item.BaseColor = baseColor;
        setItemEvents(item);
        items.Add(item);
    }

    /// <summary>
    /// An item that is not in the list is a no-op: removing handlers that were never added does
    /// nothing, and List.Remove just returns false.
    /// </summary>
    public void Remove(CanvasEditGroupTabListItem item)
    {
        removeItemEvents(item);
        items.Remove(item);
    }

    public bool Contains(CanvasId id)
    {
        // Compares ids with ==; a linear scan over every item.
        return items.Any(x => x.Id == id);
    }

    public CanvasEditGroupTabListItem GetByIndex(int index)
    {
        return items[index];
    }

    public CanvasEditGroupTabListItem GetById(CanvasId id)
    {
        // First throws InvalidOperationException when no item has the id.
        return items.First(x => x.Id == id);
    }

    /// <summary>
    /// Example: items A, B, C and info [C, A] give C and A with new info, then B is appended, so
    /// the result is C, A, B. Ids in info that have no item are skipped. If info repeats an id, the
    /// same item is added twice.
    /// </summary>
    public void UpdateItems(CanvasTabInfo[] info)
    {
        List<CanvasEditGroupTabListItem> newItems = new();

        foreach (CanvasTabInfo _info in info)
        {
            // infoの中身に、itemsに無いものがあったら弾かれる。remove()を使わず迅速に存在チェックをするために入れ替えている
            // 存在しない場合は何も起こらない
            CanvasEditGroupTabListItem? item = items.FirstOrDefault(x => x.Id == _info.Id);
            if (item is not null)
            {
                item.SetInfo(_info);
                newItems.Add(item);
            }
        }

        // infoに無いitemsを増やすことで、itemsにも存在したものだけが残る
        foreach (CanvasEditGroupTabListItem item in items)
        {
            // Contains is a linear scan, so this pass takes about n² comparisons for n items.
            if (!newItems.Contains(item))
            {
                newItems.Add(item);
            }
        }

        //assign
        items = newItems;
    }

    public CanvasEditGroupTabListItem[] ToArray()
    {
        return items.ToArray();
    }

    private void setItemEvents(CanvasEditGroupTabListItem item)
    {
        item.EvMouseDown += onItemMouseDown;
        item.EvMouseDownRight += onItemMouseDownRight;
        item.EvCloseButtonClicked += onItemCloseButtonClicked;
        item.EvDragStart += onItemDragStart;
        item.EvDragMove += onItemDragMove;
        item.EvDragEnd += onItemDragEnd;
        item.EvDragCancel += onItemDragCancel;
    }

    private void removeItemEvents(CanvasEditGroupTabListItem item)
    {
        item.EvMouseDown -= onItemMouseDown;
        item.EvMouseDownRight -= onItemMouseDownRight;
        item.EvCloseButtonClicked -= onItemCloseButtonClicked;
        item.EvDragStart -= onItemDragStart;
        item.EvDragMove -= onItemDragMove;
        item.EvDragEnd -= onItemDragEnd;
        item.EvDragCancel -= onItemDragCancel;
    }

    private void onItemMouseDown(CanvasEditGroupTabListItem sender)
    {
        // The null-conditional call is a second guard; the events already start with empty
        // handlers.
        EvItemMouseDown?.Invoke(sender);
    }

    private void onItemMouseDownRight(CanvasEditGroupTabListItem sender)
    {
        EvItemMouseDownRight?.Invoke(sender);
    }

    private void onItemCloseButtonClicked(CanvasEditGroupTabListItem sender)
    {
        EvItemCloseButtonClicked?.Invoke(sender);
    }

    private void onItemDragStart(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
    {
        EvItemDragStart?.Invoke(sender, drag);
    }

    private void onItemDragMove(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
    {
        EvItemDragMove?.Invoke(sender, drag);
    }

    private void onItemDragEnd(CanvasEditGroupTabListItem sender, IReadOnlyDragAndDrop drag)
    {
        EvItemDragEnd?.Invoke(sender, drag);
    }

    private void onItemDragCancel(CanvasEditGroupTabListItem sender)
    {
        EvItemDragCancel?.Invoke(sender);
    }
}
