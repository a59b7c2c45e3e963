/*
 * A frame row for the custom list view, with mouse regions for check, select, drag and menu. The
 * constructor makes the states, links their change events to a refresh, and routes each mouse
 * region's events to an action object. resetSize lays out the regions and reruns on every size
 * change; SetInfo loads a frame's data. Paint draws the background, the name and the icons in that
 * order, and CreateGhostBitmap renders a plain copy of the row into a bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpriteEditor;

/// <summary>
/// One frame row: a 20-pixel (DPI scaled) checkbox strip on the left, then the frame name, and
/// the linked icon at the right end when the frame is linked. Frames are identified by Hash.
/// </summary>
internal class FrameAnimationListViewItem : IAdvancedListViewItem
{
    /// <summary>
    /// Built inline so the constructor can set DPI and size on it before anything else is made.
    /// </summary>
    public AdvancedListViewItemStateBase StateBase { get; } = new();
    /// <summary>
    /// Made in the constructor, not inline, because it needs the font passed in.
    /// </summary>
    public AdvancedListViewItemStateText StateText { get; }
    public StandardListViewItemStateSelect StateSelect { get; } = new();

    public AdvancedListViewItemActionBase ActionBase { get; }
    public AdvancedListViewItemActionSelect ActionSelect { get; }
    public AdvancedListViewItemActionDrag ActionDrag { get; }
    public SpriteAnimationListViewItemAction ActionFrameAnimation { get; }

    public AdvancedListViewItemMouseEventManager MouseEvents { get; }

    /// <summary>
    /// Changed only by SetInfo, which raises no event for it; its final Refreshed call covers this
    /// and IsLinked.
    /// </summary>
    public int Hash { get; private set; }
    public bool IsLinked { get; private set; }

    /// <summary>
    /// The three mouse regions; their bounds are set only in resetSize.
    /// </summary>
    private AdvancedListViewItemMouseEventMultiSelect eventMultiSelect;
    private AdvancedListViewItemMouseEventButton eventCheckbox;
    private AdvancedListViewItemMouseEventMultiSelectMenu eventMenu;

    /// <summary>
    /// The collection's Style setter replaces this on each item it holds.
    /// </summary>
    public SpriteEditor.DataTransferObject.SqThemeContentFrameListItem Style { get; set; } = new();

    public FrameAnimationListViewItem(
        SpriteEditor.DataTransferObject.FrameAnimationItemInformation info,
        float dpiScale,
        Font font
    )
    {
        this.StateBase.DpiScale = dpiScale;
        // Rows overlap by one pixel so neighbouring borders share a line.
        this.StateBase.Margin = new(0, 0, 0, -1);
        // Base size 240 by 24 before DPI rounding; later resizes go through EvSizeChanged.
        this.StateBase.Size = new Size(this.StateBase.DpiRound(240), this.StateBase.DpiRound(24));
        this.StateBase.EvSizeChanged += this.resetSize;

        this.StateText = new(font);
        // ActionBase is assigned only below; these handlers read it when raised, and the first
        // change that raises them comes from SetInfo, after it is set.
        this.StateText.EvTextChanged += () => this.ActionBase.Refreshed();
        this.StateSelect.EvSelectedChanged += () => this.ActionBase.Refreshed();
        this.StateSelect.EvCheckedChanged += () => this.ActionBase.Refreshed();

        this.ActionBase = new(this);
        this.ActionSelect = new(this);
        this.ActionDrag = new(this);
        this.ActionFrameAnimation = new(this);

        // mouse events

        this.eventMultiSelect = new(StateBase, StateSelect);
        // A double click in the name area starts a rename instead of a select.
        this.eventMultiSelect.EvMouseDoubleClick += () => this.ActionFrameAnimation.Rename();
        this.eventMultiSelect.EvExclusiveSelect += () => this.ActionSelect.ExclusiveSelect();
        this.eventMultiSelect.EvContiguousCheck += () => this.ActionSelect.ContiguousCheck();
        this.eventMultiSelect.EvSwitchCheck += () => this.ActionSelect.SwitchCheck();
        // Each drag stage passes its DragAndDrop state to the matching drag action.
        this.eventMultiSelect.EvDragStart += (DragAndDrop drag) => this.ActionDrag.DragStart(drag);
        this.eventMultiSelect.EvDragMove += (DragAndDrop drag) => this.ActionDrag.DragMove(drag);
        this.eventMultiSelect.EvDragEnd += (DragAndDrop drag) => this.ActionDrag.DragEnd(drag);
        this.eventMultiSelect.EvDragCancel += () => this.ActionDrag.DragCancel();

        this.eventMenu = new(this.StateSelect);
        this.eventMenu.EvSelect += () => this.ActionSelect.ExclusiveSelect();
        this.eventMenu.EvShowContextMenu += () => this.ActionSelect.ShowContextMenu();

        // Unlike the other two, the checkbox region gets no state; it only forwards mouse-down as
        // a check toggle.
        this.eventCheckbox = new();
        this.eventCheckbox.EvMouseDown += () => this.ActionSelect.SwitchCheck();

        this.MouseEvents = new();
        this.MouseEvents.Events.Add(this.eventMultiSelect);
        this.MouseEvents.Events.Add(this.eventCheckbox);
        this.MouseEvents.Events.Add(this.eventMenu);

        // SetInfo comes before resetSize, and both after every region exists, since resetSize
        // writes all three bounds.
        this.SetInfo(info);
        this.resetSize();
    }

    private void resetSize()
    {
        // The checkbox area covers only the strip, so a click there toggles the check rather than
        // selecting.
        this.eventMultiSelect.Bounds = new(this.StateBase.DpiRound(20), 0, this.StateBase.Width, this.StateBase.Height);
        // The strip spans x from 0 to DpiRound(20), the same width Paint uses for the separator
        // and the checkmark.
        this.eventCheckbox.Bounds = new(0, 0, this.StateBase.DpiRound(20), this.StateBase.Height);
        this.eventMenu.Bounds = new(this.StateBase.DpiRound(20), 0, this.StateBase.Width, this.StateBase.Height);

        this.ActionBase.Refreshed();
    }

    /// <summary>
    /// Overwrites every field from info; the text and select setters also raise their own refresh
    /// events.
    /// </summary>
    public void SetInfo(SpriteEditor.DataTransferObject.FrameAnimationItemInformation info)
    {
        this.Hash = info.Hash;
        this.IsLinked = info.IsLinked;
        this.StateText.Text = info.FrameName;
        this.StateSelect.Selected = info.Selected;
        this.StateSelect.Checked = info.Checked;

        this.ActionBase.Refreshed();
    }

    public virtual void Paint(AdvancedListViewPaintEventArgs e, Rectangle paintRect)
    {
        var g = e.Graphics;

        g.SmoothingMode = SmoothingMode.AntiAlias;

        SqStyleBox box;

        // Checked wins over Selected for the body style; only the Body branch passes Selected to
        // Get.
        if (this.StateSelect.Checked)
        {
            box = this.Style.BodyChecked.Get(false, false, this.StateSelect.Checked, this.StateSelect.Focused);
        }
        else
        {
            box = this.Style.Body.Get(false, false, this.StateSelect.Selected, this.StateSelect.Focused);
        }

        this.paintBackground(e, g, paintRect, box);
        this.paintText(g, paintRect, box);
        this.paintIcons(g, paintRect);
    }

    private void paintBackground(AdvancedListViewPaintEventArgs e, Graphics g, Rectangle paintRect, SqStyleBox box)
    {
        using (var brush = new SolidBrush(box.Back.ToColor()))
        {
            // The fill stops one pixel short of the bottom, leaving that row to the border line.
            g.FillRectangle(brush, paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height - 1);
        }

        using (var pen = new Pen(box.Border.ToColor()))
        {
            // With the scroll bar shown, the right edge runs under the bar, as in the sprite list.
            if (e.IsScrollBarShown && !this.StateSelect.Focused)
            {
                g.DrawRectangle(pen, paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height - 1);
            }
            else
            {
                g.DrawRectangle(pen, paintRect.X, paintRect.Y, paintRect.Width - 1, paintRect.Height - 1);
            }

            // Separator between the checkbox strip and the name.
            var x = paintRect.Left + this.StateBase.DpiRound(20);
            g.DrawLine(pen, x, paintRect.Top, x, paintRect.Bottom - 1);
        }
    }

    private void paintText(Graphics g, Rectangle paintRect, SqStyleBox box)
    {
        // The name starts 4 px after the strip and stops before the linked icon's slot.
        int left = paintRect.X + this.StateBase.DpiRound(24);
        // Worked case with DpiRound(24) = 24 and DpiRound(4) = 4 on a 240-wide row: linked gives
        // left 24, right 216, width 192; unlinked gives right 236, width 212.
        int right = paintRect.Right - this.StateBase.DpiRound(this.IsLinked ? 24 : 4);
        // Max keeps the width at 0 when a narrow row puts right left of left.
        var rect = new Rectangle(left, paintRect.Y, Nztk.Max(right - left, 0), paintRect.Height);

        using (var brush = new SolidBrush(box.Text.ToColor()))
        using (var format = new StringFormat())
        {
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            format.FormatFlags = StringFormatFlags.NoWrap;
            // With NoWrap the name stays on one line and is cut with an ellipsis.
            format.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(this.StateText.Text, this.StateText.Font, brush, rect, format);
        }
    }

    private void paintIcon(Graphics g, IReadOnlyGuiImage32 icon, int centerX, int centerY)
    {
        // The icon is scaled by DpiScale and centred on the point; a 16-pixel icon at scale 1.5 is
        // 24 wide and starts at centerX - 12.
        var w = Nztk.RoundI(icon.Width * this.StateBase.DpiScale);
        var h = Nztk.RoundI(icon.Height * this.StateBase.DpiScale);
        g.DrawImage(icon.Bitmap, centerX - w / 2, centerY - h / 2, w, h);
    }

    private void paintIcons(Graphics g, Rectangle paintRect)
    {
        var middle = paintRect.Y + paintRect.Height / 2;

        // The selected icon replaces the checkmark, so a selected row shows no check even when
        // checked.
        if (this.StateSelect.Selected)
        {
            this.paintIcon(g, this.Style.IconSelected, paintRect.X + this.StateBase.DpiRound(10), middle);
        }
        else if (this.StateSelect.Checked)
        {
            var rect = new Rectangle(paintRect.X, paintRect.Y, this.StateBase.DpiRound(20), paintRect.Height);
            GeneralPainter.InnerCheck(g, rect, this.Style.Checkmark.ToColor());
        }

        if (this.IsLinked)
        {
            // Centred 12 from the right edge, inside the 24-wide slot paintText keeps free.
            this.paintIcon(g, this.Style.IconLinked, paintRect.Right - this.StateBase.DpiRound(12), middle);
        }
    }

    /// <summary>
    /// Draws only the unselected, unfocused background and the name: no border, separator or icons.
    /// The caller owns the returned Bitmap and must dispose it.
    /// </summary>
    public virtual Bitmap CreateGhostBitmap()
    {
        var box = this.Style.Body.Get(false, false, false, false);

        var bitmap = new Bitmap(this.StateBase.Width, this.StateBase.Height);

        using (var g = Graphics.FromImage(bitmap))
        {
            using (var brush = new SolidBrush(box.Back.ToColor()))
            {
                // SourceCopy writes the background colour as is, alpha included; blending is
                // switched back on for the text.
                g.CompositingMode = CompositingMode.SourceCopy;
                g.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            }

            g.CompositingMode = CompositingMode.SourceOver;

            this.paintText(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height), box);
        }

        return bitmap;
    }
}
