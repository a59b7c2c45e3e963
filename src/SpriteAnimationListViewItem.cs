/*
 * Represents one list row. It holds state objects for position and size, text and selection, and
 * routes mouse input to action objects that the owning collection subscribes to. Three mouse
 * regions split the row: a 20-unit DPI-scaled column on the left toggles the check, and the area
 * to its right handles selection, drag, double-click rename and the context menu. SetInfo copies
 * the index, selection, check state and thumbnail, sizes the row to fit the thumbnail, and
 * recomputes the regions. Painting draws the background, border and divider, then the thumbnail,
 * then a selection icon or check mark.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor;

internal class SpriteAnimationListViewItem : IAdvancedListViewItem
{
    public AdvancedListViewItemStateBase StateBase { get; } = new();
    public AdvancedListViewItemStateText StateText { get; }
    public StandardListViewItemStateSelect StateSelect { get; } = new();

    public AdvancedListViewItemActionBase ActionBase { get; }
    public AdvancedListViewItemActionSelect ActionSelect { get; }
    public AdvancedListViewItemActionDrag ActionDrag { get; }
    public SpriteAnimationListViewItemAction ActionSpriteAnimation { get; }

    public AdvancedListViewItemMouseEventManager MouseEvents { get; }

    private AdvancedListViewItemMouseEventMultiSelect eventMultiSelect;
    private AdvancedListViewItemMouseEventButton eventCheckbox;
    private AdvancedListViewItemMouseEventMultiSelectMenu eventMenu;

    public SpriteEditor.DataTransferObject.SqThemeContentSpriteListItem Style { get; set; } = new();

    private IReadOnlyGuiImage32? thumbnail;

    public SpriteAnimationListViewItem(
        SpriteEditor.DataTransferObject.SpriteListItemInformation info,
        float dpiScale,
        Font font
    )
    {
        this.StateBase.DpiScale = dpiScale;
        this.StateBase.Margin = new(0, 0, 0, -1);
        // Any size change recomputes the mouse regions.
        this.StateBase.EvSizeChanged += this.resetSize;

        this.StateText = new(font);
        // These handlers read ActionBase only when they fire, so the assignment just below must
        // happen before selection or check can change.
        this.StateSelect.EvSelectedChanged += () => this.ActionBase.Refreshed();
        this.StateSelect.EvCheckedChanged += () => this.ActionBase.Refreshed();

        this.ActionBase = new(this);
        this.ActionSelect = new(this);
        this.ActionDrag = new(this);
        this.ActionSpriteAnimation = new(this);

        // mouse events

        this.eventMultiSelect = new(StateBase, StateSelect);
        // A double-click raises the rename action, which the collection relays onward.
        this.eventMultiSelect.EvMouseDoubleClick += () => this.ActionSpriteAnimation.Rename();
        this.eventMultiSelect.EvExclusiveSelect += () => this.ActionSelect.ExclusiveSelect();
        this.eventMultiSelect.EvContiguousCheck += () => this.ActionSelect.ContiguousCheck();
        this.eventMultiSelect.EvSwitchCheck += () => this.ActionSelect.SwitchCheck();
        this.eventMultiSelect.EvDragStart += (DragAndDrop drag) => this.ActionDrag.DragStart(drag);
        this.eventMultiSelect.EvDragMove += (DragAndDrop drag) => this.ActionDrag.DragMove(drag);
        this.eventMultiSelect.EvDragEnd += (DragAndDrop drag) => this.ActionDrag.DragEnd(drag);
        this.eventMultiSelect.EvDragCancel += () => this.ActionDrag.DragCancel();

        this.eventMenu = new(this.StateSelect);
        this.eventMenu.EvSelect += () => this.ActionSelect.ExclusiveSelect();
        this.eventMenu.EvShowContextMenu += () => this.ActionSelect.ShowContextMenu();

        this.eventCheckbox = new();
        this.eventCheckbox.EvMouseDown += () => this.ActionSelect.SwitchCheck();

        this.MouseEvents = new();
        // The three handlers are registered in this order: multi-select, checkbox, then menu.
        this.MouseEvents.Events.Add(this.eventMultiSelect);
        this.MouseEvents.Events.Add(this.eventCheckbox);
        this.MouseEvents.Events.Add(this.eventMenu);

        // Initialize
        this.SetInfo(info);
    }

    private void resetSize()
    {
        // The checkbox column spans x 0 to DpiRound(20), and both other regions start at that
        // edge. At DPI scale 1.5 that is 30 pixels.
        this.eventMultiSelect.Bounds = new(this.StateBase.DpiRound(20), 0, this.StateBase.Width, this.StateBase.Height);
        this.eventCheckbox.Bounds = new(0, 0, this.StateBase.DpiRound(20), this.StateBase.Height);
        this.eventMenu.Bounds = new(this.StateBase.DpiRound(20), 0, this.StateBase.Width, this.StateBase.Height);

        this.ActionBase.Refreshed();
    }

    public void SetInfo(SpriteEditor.DataTransferObject.SpriteListItemInformation info)
    {
        // The row's text is its index in decimal.
        this.StateText.Text = info.Index.ToString();
        this.StateSelect.Selected = info.Selected;
        this.StateSelect.Checked = info.Checked;

        this.thumbnail = info.Thumbnail;

        if (info.Thumbnail != null)
        {
            // Adds 2 scaled pixels of padding above and below, matching the y offset in
            // paintThumbnail. A 32-pixel thumbnail at scale 1 gives a 36-pixel row; without a
            // thumbnail the row is 24 units tall.
            this.StateBase.Height = info.Thumbnail.Height + this.StateBase.DpiRound(4);
        }
        else
        {
            this.StateBase.Height = this.StateBase.DpiRound(24);
        }

        this.resetSize();
    }

    public virtual void Paint(AdvancedListViewPaintEventArgs e, Rectangle paintRect)
    {
        var g = e.Graphics;

        g.SmoothingMode = SmoothingMode.AntiAlias;

        SqStyleBox box;

        // Checked rows use the checked style, keyed on the check state; other rows use the normal
        // style, keyed on selection. Focus is passed in both cases.
        if (this.StateSelect.Checked)
        {
            box = this.Style.BodyChecked.Get(false, false, this.StateSelect.Checked, this.StateSelect.Focused);
        }
        else
        {
            box = this.Style.Body.Get(false, false, this.StateSelect.Selected, this.StateSelect.Focused);
        }

        this.paintBackground(e, g, paintRect, box);
        this.paintThumbnail(g, paintRect);
        this.paintIcons(g, paintRect);
    }

    private void paintBackground(AdvancedListViewPaintEventArgs e, Graphics g, Rectangle paintRect, SqStyleBox _style)
    {
        using (var brush = new SolidBrush(_style.Back.ToColor()))
        {
            // The fill stops one pixel short of the bottom edge.
            g.FillRectangle(brush, paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height - 1);
        }

        using (var pen = new Pen(_style.Border.ToColor()))
        {
            // Use 1 less than width and height to cancel pen width

            if (e.IsScrollBarShown && !this.StateSelect.Focused)
            {
                // Fix the box.
                // When the scroll bar is shown and VerticalScroll.Value is not 0,
                // the top of rectangle is not shown.
                g.DrawRectangle(pen, paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height - 1);
            }
            else
            {
                // Cancel pen width to show rectangle completely
                g.DrawRectangle(pen, paintRect.X, paintRect.Y, paintRect.Width - 1, paintRect.Height - 1);
            }

            // The divider sits at the same 20-unit offset as the checkbox region and the
            // thumbnail's left edge.
            var x = paintRect.Left + Nztk.RoundI(20 * this.StateBase.DpiScale);

            // Grip is not drawn because it is not the mouse grip.
            // Vertical line is drawn instead.

            g.DrawLine(pen, x, paintRect.Top, x, paintRect.Bottom - 1);
        }
    }

    private void paintThumbnail(Graphics g, Rectangle paintRect)
    {
        if (this.thumbnail != null && !this.thumbnail.IsDisposed)
        {
            // The thumbnail is drawn at its own size, right of the divider and 2 units down; a
            // disposed thumbnail is skipped.
            g.DrawImage(this.thumbnail.Bitmap, paintRect.X + this.StateBase.DpiRound(20), paintRect.Y + this.StateBase.DpiRound(2));
        }
    }

    private void paintIcons(Graphics g, Rectangle paintRect)
    {
        // Selection takes precedence over the check mark. The icon is scaled by DPI and centered
        // at x = 10 units within the left column, and centered vertically. For example, a 16-pixel
        // icon at scale 1.5 is 24 pixels wide and drawn at x + 15 - 12 = x + 3.
        if (this.StateSelect.Selected)
        {
            var iconWidth = Nztk.RoundI(this.Style.IconSelected.Width * this.StateBase.DpiScale);
            var iconHeight = Nztk.RoundI(this.Style.IconSelected.Height * this.StateBase.DpiScale);

            g.DrawImage(
                this.Style.IconSelected.Bitmap,
                paintRect.X + Nztk.RoundI(10 * this.StateBase.DpiScale) - iconWidth / 2,
                paintRect.Y + paintRect.Height / 2 - iconHeight / 2,
                iconWidth,
                iconHeight
            );
        }
        // Checkmark
        else if (this.StateSelect.Checked)
        {
            // The check mark is drawn inside the left column, using the full height of the row.
            var rect = new Rectangle(paintRect.X, paintRect.Y, Nztk.RoundI(20 * this.StateBase.DpiScale), paintRect.Height);

            GeneralPainter.InnerCheck(
                g,
                rect,
                this.Style.Checkmark.ToColor()
            );
        }
    }

    /// <summary>
    /// Renders the unselected, unfocused background plus the thumbnail, with no border, icon or
    /// text. SourceCopy writes the background color, including its alpha, straight into the new
    /// bitmap. Blending is then restored so the thumbnail composites over it. The caller owns the
    /// returned bitmap.
    /// </summary>
    public virtual Bitmap CreateGhostBitmap()
    {
        var style = this.Style.Body.Get(false, false, false, false);

        var bitmap = new Bitmap(this.StateBase.Width, this.StateBase.Height);

        using (var g = Graphics.FromImage(bitmap))
        {
            using (var brush = new SolidBrush(style.Back.ToColor()))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            }

            g.CompositingMode = CompositingMode.SourceOver;

            this.paintThumbnail(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
        }

        return bitmap;
    }
}
