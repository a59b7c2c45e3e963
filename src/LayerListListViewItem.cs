/*
 * Represents one layer row: it holds the layer information, derives hit regions and drawing from
 * it, and turns mouse input into actions that the owning collection relays outward. Each row wires
 * its mouse-event objects to its own action objects, so a click ends as an event that carries the
 * row itself. LayerListListViewItemAction raises the layer-specific actions, and
 * LayerListListViewCollectionItemAction merges those events from all rows into one set that the
 * collection exposes. The collection pushes the shared theme style into every row and subscribes
 * or unsubscribes row actions as rows are added or removed.
 */
using System.Linq;
using SpriteEditor.DataTransferObject;

namespace SpriteEditor;

internal class LayerListListViewItem : IAdvancedListViewItem
{
    /// <summary>
    /// Horizontal indent per nesting level, in units before DPI rounding; depth 2 gives 24 units,
    /// which shift the hit regions, the painting and DepthShiftX alike.
    /// </summary>
    private const int DEPTH_SHIFT = 12;

    private AdvancedListViewItemMouseEventMultiSelect eventMultiSelect;
    private AdvancedListViewItemMouseEventButton eventVisible;
    private AdvancedListViewItemMouseEventButton eventCheckbox;
    private AdvancedListViewItemMouseEventButton eventIcon;
    private AdvancedListViewItemMouseEventMultiSelectMenu eventMenu;

    /// <summary>
    /// Replaced by SetInfo; hit regions and painting always read the current value.
    /// </summary>
    private SpriteEditor.DataTransferObject.LayerListItemInformation info;

    public AdvancedListViewItemStateBase StateBase { get; } = new AdvancedListViewItemStateBase();
    public AdvancedListViewItemStateMultiSelect StateSelect { get; } = new AdvancedListViewItemStateMultiSelect();
    public AdvancedListViewItemStateText StateText { get; }

    public AdvancedListViewItemActionBase ActionBase { get; }
    public AdvancedListViewItemActionSelect ActionSelect { get; }
    public AdvancedListViewItemActionDrag ActionDrag { get; }
    public LayerListListViewItemAction ActionLayerList { get; }

    public AdvancedListViewItemMouseEventManager MouseEvents { get; }

    /// <summary>
    /// Copied once from the info given to the constructor; it names the layer in every call to the
    /// view model, and SetInfo does not change it.
    /// </summary>
    public int Hash { get; }

    public bool IsFolder => info.Type == LayerType.Folder;
    public bool IsOpen => info.FolderIsOpen;

    public int DepthShiftX => StateBase.DpiRound(DEPTH_SHIFT * info.Depth);

    /// <summary>
    /// Set by the collection when the row is added and whenever the collection's style changes.
    /// </summary>
    public SpriteEditor.DataTransferObject.SqThemeContentLayerListItem Style { get; set; } = new();

    public LayerListListViewItem(SpriteEditor.DataTransferObject.LayerListItemInformation info, float dpiScale, System.Drawing.Font font)
    {
        this.info = info;
        Hash = info.Hash;

        StateBase.DpiScale = dpiScale;
        // The base size of 240 by 44 units is scaled by dpiScale, e.g. 360 by 66 at 1.5.
        StateBase.Size = new System.Drawing.Size(Nztk.RoundI(240 * StateBase.DpiScale), Nztk.RoundI(44 * StateBase.DpiScale));
        StateBase.EvSizeChanged += resetSize;
        StateBase.Margin = new System.Windows.Forms.Padding(0, 0, 0, -1);

        StateText = new AdvancedListViewItemStateText(font);

        // The lambdas read ActionBase only when they fire, by which time the constructor has
        // assigned it below.
        StateSelect.EvSelectedChanged += () => ActionBase.Refreshed();
        StateSelect.EvCheckedChanged += () => ActionBase.Refreshed();

        ActionBase = new AdvancedListViewItemActionBase(this);
        ActionSelect = new AdvancedListViewItemActionSelect(this);
        ActionDrag = new AdvancedListViewItemActionDrag(this);
        ActionLayerList = new LayerListListViewItemAction(this);

        // Double-click renames; plain, contiguous and toggle clicks map to the selection actions,
        // and each drag phase passes to the drag action.
        eventMultiSelect = new AdvancedListViewItemMouseEventMultiSelect(StateBase, StateSelect);
        eventMultiSelect.EvMouseDoubleClick += () => ActionLayerList.Rename();
        eventMultiSelect.EvExclusiveSelect += () => ActionSelect.ExclusiveSelect();
        eventMultiSelect.EvContiguousCheck += () => ActionSelect.ContiguousCheck();
        eventMultiSelect.EvSwitchCheck += () => ActionSelect.SwitchCheck();
        eventMultiSelect.EvDragStart += drag => ActionDrag.DragStart(drag);
        eventMultiSelect.EvDragMove += drag => ActionDrag.DragMove(drag);
        eventMultiSelect.EvDragEnd += drag => ActionDrag.DragEnd(drag);
        eventMultiSelect.EvDragCancel += () => ActionDrag.DragCancel();

        // Menu input raises two separate events: an exclusive select and a request to show the
        // context menu.
        eventMenu = new AdvancedListViewItemMouseEventMultiSelectMenu(StateSelect);
        eventMenu.EvSelect += () => ActionSelect.ExclusiveSelect();
        eventMenu.EvShowContextMenu += () => ActionSelect.ShowContextMenu();

        // The left column has two buttons: the upper one toggles visibility and the lower one
        // toggles the check.
        eventVisible = new AdvancedListViewItemMouseEventButton();
        eventVisible.EvMouseDown += () => ActionLayerList.SwitchVisible();

        eventCheckbox = new AdvancedListViewItemMouseEventButton();
        eventCheckbox.EvMouseDown += () => ActionSelect.SwitchCheck();

        eventIcon = new AdvancedListViewItemMouseEventButton();
        // Only folders get a working icon button, and this is decided once from the type given to
        // the constructor.
        if (info.Type == LayerType.Folder)
        {
            eventIcon.EvMouseDown += () => { if (info.Type == LayerType.Folder) { ActionLayerList.FolderIsOpen(); } };
        }
        else
        {
            eventIcon.Enabled = false;
        }

        MouseEvents = new AdvancedListViewItemMouseEventManager();
        MouseEvents.Events.Add(eventMultiSelect);
        MouseEvents.Events.Add(eventVisible);
        MouseEvents.Events.Add(eventCheckbox);
        MouseEvents.Events.Add(eventIcon);
        MouseEvents.Events.Add(eventMenu);

        // Applying the first info also sets the hit regions for the first time, since the handlers
        // above start without bounds.
        SetInfo(info);
    }

    /// <summary>
    /// Hit regions depend on depth and size. They are rebuilt when the size changes and whenever
    /// SetInfo brings new info, so a depth change alone also moves the regions.
    /// </summary>
    private void resetSize()
    {
        // Every region starts after the depth indent. At height 44 the 20-unit left column splits
        // into visibility (top 22) and check (bottom 22); Height / 2 is integer division, so a
        // height of 45 still gives two 22-pixel halves. The selection, menu and icon regions start
        // 20 units right of the indent, and the 25-wide icon region covers the start of the
        // selection region.
        var left = StateBase.DpiRound(info.Depth * DEPTH_SHIFT);
        eventMultiSelect.Bounds = new System.Drawing.Rectangle(left + StateBase.DpiRound(20), 0, StateBase.Width, StateBase.Height);
        eventVisible.Bounds = new System.Drawing.Rectangle(left, 0, StateBase.DpiRound(20), StateBase.Height / 2);
        eventCheckbox.Bounds = new System.Drawing.Rectangle(left, StateBase.Height / 2, StateBase.DpiRound(20), StateBase.Height / 2);
        eventMenu.Bounds = new System.Drawing.Rectangle(left + Nztk.RoundI(20 * StateBase.DpiScale), 0, StateBase.Width, StateBase.Height);
        eventIcon.Bounds = new System.Drawing.Rectangle(left + StateBase.DpiRound(20), 0, StateBase.DpiRound(25), StateBase.Height);

        ActionBase.Refreshed();
    }

    /// <summary>
    /// Pushes the selection and check flags into StateSelect, then rebuilds the hit regions because
    /// the depth may have changed.
    /// </summary>
    public void SetInfo(SpriteEditor.DataTransferObject.LayerListItemInformation info)
    {
        this.info = info;

        StateSelect.Selected = info.Selected;
        StateSelect.Checked = info.Checked;

        resetSize();
    }

    public virtual void Paint(AdvancedListViewPaintEventArgs e, System.Drawing.Rectangle paintRect)
    {
        // Everything is drawn in the row rectangle moved right by the depth indent and narrowed by
        // the same amount.
        var shiftX = StateBase.DpiRound(info.Depth * DEPTH_SHIFT);
        var rect = new BasedRectangle(paintRect.X + shiftX, paintRect.Y, paintRect.Width - shiftX, paintRect.Height);
        SqStyleBox _style;
        // A checked row uses the BodyChecked style even when it is also selected; otherwise Body
        // picks by selection, and both styles take focus into account.
        if (StateSelect.Checked)
        {
            _style = Style.BodyChecked.Get(false, false, StateSelect.Checked, StateSelect.Focused);
        }
        else
        {
            _style = Style.Body.Get(false, false, StateSelect.Selected, StateSelect.Focused);
        }

        paintBase(e, rect, _style);
        // Cells, in units from the indented left edge: visibility 20x22 at the top, check 20x22
        // below it, type icon 26x44 from 20, then text and status from 46 to the right edge.
        paintText(e.Graphics, rect.BasedRect(StateBase.DpiRound(46), 0, -StateBase.DpiRound(46), 0), _style);
        paintVisible(e.Graphics, new BasedRectangle(rect.LeftTop(), StateBase.DpiSize(20, 22)), _style);
        paintSelect(e.Graphics, new BasedRectangle(rect.LeftTop(0, StateBase.DpiRound(22)), StateBase.DpiSize(20, 22)), _style);
        paintIcon(e.Graphics, new BasedRectangle(rect.LeftTop(StateBase.DpiRound(20), 0), StateBase.DpiSize(26, 44)), _style);
        paintStatus(e.Graphics, rect.BasedRect(StateBase.DpiRound(46), 0, -StateBase.DpiRound(46), 0));
    }

    private void paintBase(AdvancedListViewPaintEventArgs e,
                           BasedRectangle rect, SqStyleBox _style)
    {
        var g = e.Graphics;

        using (var bg = new System.Drawing.SolidBrush(_style.Back.ToColor()))
        {
            // The fill is one pixel shorter than the row.
            g.FillRectangle(bg, rect.Rect(0, 0, 0, -1));
        }

        using (var outline = new System.Drawing.Pen(_style.Border.ToColor()))
        {
            // With the scroll bar shown and the row unfocused, the outline takes the full width;
            // otherwise it is drawn one pixel narrower.
            if (e.IsScrollBarShown && !StateSelect.Focused)
            {
                g.DrawRectangle(outline, rect.Rect(0, 0, 0, -1));
            }
            else
            {
                g.DrawRectangle(outline, rect.Rect(0, 0, -1, -1));
            }
            // Dividers at 45 and 20 units separate the text, icon and button columns, and the
            // short horizontal line at 22 units splits the visibility and check buttons.
            g.DrawLine(outline, rect.LeftTop(StateBase.DpiRound(45), 0), rect.LeftBottom(StateBase.DpiRound(45), -1));
            g.DrawLine(outline, rect.LeftTop(StateBase.DpiRound(20), 0), rect.LeftBottom(StateBase.DpiRound(20), -1));
            g.DrawLine(outline, rect.LeftTop(0, StateBase.DpiRound(22)), rect.LeftTop(StateBase.DpiRound(20), StateBase.DpiRound(22)));
        }
    }

    private void paintText(System.Drawing.Graphics g, BasedRectangle rect,
                           SqStyleBox _style)
    {
        var padding = new System.Windows.Forms.Padding(StateBase.DpiRound(4), StateBase.DpiRound(4), StateBase.DpiRound(4), StateBase.DpiRound(4));
        string blendModeText;
        // Any blend mode other than Multiply, including values not listed, shows the Normal label.
        switch (info.BlendMode)
        {
            case BlendMode.Normal:
            default:
                blendModeText = SpriteEditor.Resources.Text.BlendMode_Normal;
                break;
            case BlendMode.Multiply:
                blendModeText = SpriteEditor.Resources.Text.BlendMode_Multiply;
                break;
        }
        using (var fg = new System.Drawing.SolidBrush(_style.Text.ToColor()))
        {
            var sf = new System.Drawing.StringFormat();
            sf.Alignment = System.Drawing.StringAlignment.Near;
            sf.LineAlignment = System.Drawing.StringAlignment.Center;
            sf.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

            {
                // The layer name takes the upper half of the text area and the blend label with
                // opacity the lower half, each inset by the 4-unit padding; text stays on one line
                // and ends in an ellipsis when too long.
                var lrect = rect.Rect(padding.Left, padding.Top, -padding.Horizontal, -rect.Height / 2 - padding.Top);
                g.DrawString(info.LayerName, StateText.Font, fg, lrect, sf);
            }
            {
                var lrect = rect.Rect(padding.Left, rect.Height / 2, -padding.Horizontal, -rect.Height / 2 - padding.Bottom);
                // Opacity is Alpha times 100 rounded to an integer, so an Alpha of 0.5 shows the
                // blend label followed by 50%.
                g.DrawString(blendModeText + " " + Nztk.RoundI(info.Alpha * 100) + "%", StateText.Font, fg, lrect, sf);
            }
        }
    }

    private void paintVisible(System.Drawing.Graphics g, BasedRectangle rect,
                              SqStyleBox _style)
    {
        var width = StateBase.DpiRound(Style.IconSelected.Width);
        var height = StateBase.DpiRound(Style.IconSelected.Height);
        // Centred by offsetting the cell's half size by half the icon size.
        var p = rect.LeftTop(rect.Width / 2 - width / 2, rect.Height / 2 - height / 2);
        g.DrawImage(info.Visible ? Style.IconVisible.Bitmap : Style.IconInvisible.Bitmap, p.X, p.Y, width, height);
    }

    private void paintSelect(System.Drawing.Graphics g, BasedRectangle rect,
                             SqStyleBox _style)
    {
        // Selection wins over the check: a selected row shows the selected icon, a row that is
        // only checked shows a check mark, and any other row draws nothing here.
        if (StateSelect.Selected)
        {
            var width = StateBase.DpiRound(Style.IconSelected.Width);
            var height = StateBase.DpiRound(Style.IconSelected.Height);
            var p = rect.LeftTop(rect.Width / 2 - width / 2, rect.Height / 2 - height / 2);
            g.DrawImage(Style.IconSelected.Bitmap, p.X, p.Y, width, height);
        }
        else if (StateSelect.Checked)
        {
            GeneralPainter.InnerCheck(g, rect.Rect(), Style.Checkmark.ToColor());
        }
    }

    private void paintIcon(System.Drawing.Graphics g, BasedRectangle rect,
                           SqStyleBox _style)
    {
        System.Drawing.Bitmap icon;
        // Paper layers use the paper icon; any other type is drawn as a folder, open or closed
        // according to FolderIsOpen.
        if (info.Type == LayerType.Paper)
        {
            icon = Style.IconPaper.Bitmap;
        }
        else if (info.FolderIsOpen)
        {
            icon = Style.IconFolderOpen.Bitmap;
        }
        else
        {
            icon = Style.IconFolderClosed.Bitmap;
        }
        var width = StateBase.DpiRound(Style.IconSelected.Width);
        var height = StateBase.DpiRound(Style.IconSelected.Height);
        var p = rect.LeftTop(rect.Width / 2 - width / 2, rect.Height / 2 - height / 2);
        g.DrawImage(icon, p.X, p.Y, width, height);
        // Clipped layers get a small downward arrow: a vertical stroke at x 12 from 30 to 40
        // units, and two strokes from (8,36) and (16,36) that meet at its tip.
        if (info.Clipping)
        {
            using (var pen = new System.Drawing.Pen(Style.Clipping.ToColor(), 2))
            {
                g.DrawLine(pen, rect.X + StateBase.DpiRound(12) + 0.5f, rect.Y + StateBase.DpiRound(30) + 0.5f, rect.X + StateBase.DpiRound(12) + 0.5f, rect.Y + StateBase.DpiRound(40) + 0.5f);
                g.DrawLine(pen, rect.X + StateBase.DpiRound(8) + 0.5f, rect.Y + StateBase.DpiRound(36) + 0.5f, rect.X + StateBase.DpiRound(12) + 0.5f, rect.Y + StateBase.DpiRound(40) + 0.5f);
                g.DrawLine(pen, rect.X + StateBase.DpiRound(16) + 0.5f, rect.Y + StateBase.DpiRound(36) + 0.5f, rect.X + StateBase.DpiRound(12) + 0.5f, rect.Y + StateBase.DpiRound(40) + 0.5f);
            }
        }
    }

    private void paintStatus(System.Drawing.Graphics g, BasedRectangle rect)
    {
        var fgRect = rect.Rect();
        var padding = new System.Windows.Forms.Padding(StateBase.DpiRound(2), StateBase.DpiRound(2), StateBase.DpiRound(2), StateBase.DpiRound(2));
        // The status area is at least 92 units wide, so in a narrower row the lock icon is placed
        // from that 92-unit edge rather than from the row's edge.
        fgRect.Width = Nztk.Max(fgRect.Width, StateBase.DpiRound(92));
        // Only transparency-locked layers show a status icon, placed in the bottom right corner
        // inside the 2-unit padding.
        if (info.PaperIsTransparentLocked)
        {
            int w = Style.IconLockTransparent.Width;
            int h = Style.IconLockTransparent.Height;
            g.DrawImage(Style.IconLockTransparent.Bitmap, fgRect.Right - w - padding.Right, fgRect.Bottom - h - padding.Bottom);
        }
    }

    public virtual System.Drawing.Bitmap CreateGhostBitmap()
    {
        // The ghost always uses the unselected, unfocused body style and shows only the background
        // and text, without buttons, icons or indent.
        var _style = Style.Body.Get(false, false, false, false);
        var bmp = new System.Drawing.Bitmap(StateBase.Width, StateBase.Height);
        using (var g = System.Drawing.Graphics.FromImage(bmp))
        using (var bg = new System.Drawing.SolidBrush(_style.Back.ToColor()))
        {
            // SourceCopy writes the background colour into the new bitmap as is, alpha included;
            // switching back to SourceOver lets the text blend onto it.
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            g.FillRectangle(bg, 0, 0, bmp.Width, bmp.Height);

            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            paintText(g, new BasedRectangle(0, 0, bmp.Width, bmp.Height), _style);
        }
        return bmp;
    }
}

/// <summary>
/// Raises layer-specific actions with its own row as the argument; the events start with no-op
/// handlers, so raising one with no subscriber does nothing.
/// </summary>
internal class LayerListListViewItemAction
{
    public event System.Action<IAdvancedListViewItem> EvSwitchVisible = _ => { };
    public event System.Action<IAdvancedListViewItem> EvFolderIsOpen = _ => { };
    public event System.Action<IAdvancedListViewItem> EvRename = _ => { };

    private IAdvancedListViewItem item;

    public LayerListListViewItemAction(IAdvancedListViewItem item)
    {
        this.item = item;
    }

    public void SwitchVisible()
    {
        EvSwitchVisible(item);
    }

    public void FolderIsOpen()
    {
        EvFolderIsOpen(item);
    }

    public void Rename()
    {
        EvRename(item);
    }
}

/// <summary>
/// Merges the layer-specific events of many rows into one set: SetItemAction subscribes to a row's
/// action and RemoveItemAction detaches the same handlers, so a removed row no longer reaches the
/// view.
/// </summary>
internal class LayerListListViewCollectionItemAction
{
    public event System.Action<IAdvancedListViewItem> EvSwitchVisible = _ => { };
    public event System.Action<IAdvancedListViewItem> EvFolderIsOpen = _ => { };
    public event System.Action<IAdvancedListViewItem> EvRename = _ => { };

    public void SetItemAction(LayerListListViewItemAction itemAction)
    {
        itemAction.EvSwitchVisible += onItemActionSwitchVisible;
        itemAction.EvFolderIsOpen += onItemActionFolderIsOpen;
        itemAction.EvRename += onItemActionRename;
    }

    public void RemoveItemAction(LayerListListViewItemAction itemAction)
    {
        itemAction.EvSwitchVisible -= onItemActionSwitchVisible;
        itemAction.EvFolderIsOpen -= onItemActionFolderIsOpen;
        itemAction.EvRename -= onItemActionRename;
    }

    private void onItemActionSwitchVisible(IAdvancedListViewItem sender)
    {
        EvSwitchVisible(sender);
    }

    private void onItemActionFolderIsOpen(IAdvancedListViewItem sender)
    {
        EvFolderIsOpen(sender);
    }

    private void onItemActionRename(IAdvancedListViewItem sender)
    {
        EvRename(sender);
    }
}

/// <summary>
/// Each added row gets the shared style and has its actions joined to the collection relays,
/// including ItemActionBase from the base class; removal detaches the same actions.
/// </summary>
internal class LayerListListViewItemCollection : AdvancedListViewItemCollection<LayerListListViewItem>
{
    public AdvancedListViewCollectionItemActionDrag ItemActionDrag { get; }
    public AdvancedListViewCollectionItemActionMultiSelection ItemActionSelect { get; }
    public LayerListListViewCollectionItemAction ItemActionLayerList { get; }

    private SqThemeContentLayerListItem style = new();
    public SqThemeContentLayerListItem Style
    {
        get { return style; }
        // A new style goes to every current row; rows added later receive it in SetItemSettings.
        set
        {
            style = value;
            foreach (var item in Items)
            {
                item.Style = style;
            }
        }
    }

    public LayerListListViewItemCollection()
    {
        ItemActionDrag = new AdvancedListViewCollectionItemActionDrag();
        ItemActionSelect = new AdvancedListViewCollectionItemActionMultiSelection();
        ItemActionLayerList = new LayerListListViewCollectionItemAction();
    }

    protected override void SetItemSettings(LayerListListViewItem item)
    {
        item.Style = style;
        ItemActionBase.SetItemAction(item.ActionBase);
        ItemActionDrag.SetItemAction(item.ActionDrag);
        ItemActionSelect.SetItemAction(item.ActionSelect);
        ItemActionLayerList.SetItemAction(item.ActionLayerList);
    }

    protected override void RemoveItemSettings(LayerListListViewItem item)
    {
        ItemActionBase.RemoveItemAction(item.ActionBase);
        ItemActionDrag.RemoveItemAction(item.ActionDrag);
        ItemActionSelect.RemoveItemAction(item.ActionSelect);
        ItemActionLayerList.RemoveItemAction(item.ActionLayerList);
    }
}
