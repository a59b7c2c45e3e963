/*
 * Shows a scrollable list of rows, each with an index, a thumbnail and a selection or check state.
 * It also turns user input on those rows into view model calls. A single item collection is shared
 * by the layout, operation, painter and body, so all of them see the same rows. View model events
 * rebuild or patch the rows. Body events keep the rows' focus state in step with keyboard focus
 * and forward keys. Row actions become select, check, context-menu and move requests. A drag uses
 * shared state: the ghost window and the move-to pointer are set in drag start and move, and
 * cleared in drag end or cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

internal class SpriteAnimationListView : ScrollablePanel, IDefocusablePanel
{
    public DefocusAgent DefocusAgent { get; } = new(false);

    private SpriteEditor.ViewModel.SpriteAnimationListViewModel vm;
    private SpriteEditor.Windows.UiStateService uiState;

    private SpriteAnimationListViewItemCollection collection;

    private StandardListViewMoveToPointer moveToPointer;
    private StandardListViewLayoutVertical layout;

    private StandardListViewOperation operation;
    private StandardListViewPainter painter;

    private AdvancedListViewBody body;

    private SpriteAnimationListViewContextMenu? menu;
    private DragGhost? ghost;

    private SqStylePackSpriteAnimation style;

    public SpriteAnimationListView(
        SpriteEditor.ViewModel.SpriteAnimationListViewModel vm,
        SpriteEditor.Windows.UiStateService uiState
    )
    {
        this.vm = vm;
        this.uiState = uiState;

        // data
        this.collection = new();

        // layout
        this.moveToPointer = new();
        // The same collection instance is passed to every part. The painter also gets the move-to
        // pointer, so a drop marker set by the drag handlers is what gets drawn.
        this.layout = new(this.collection);

        this.operation = new(this.collection, true);
        this.painter = new(this.collection, this.moveToPointer);
        this.body = new(this.collection, this.layout, this.operation, this.painter, false);
        this.Body = this.body;

        // The scroll bar width is 12 units scaled for DPI.
        this.ScrollBar.Width = this.DpiRound(12);

        // The defocus agent is hosted as a child control of the panel.
        this.Controls.Add(this.DefocusAgent);

        // Bindings

        vm.Bind.Theme.SpriteAnimation(this,
            x =>
            {
                this.painter.BaseColor = x.Components.Window.Back;

                // The whole style pack is kept because the drag ghost later reads the row
                // background color from it.
                this.style = x;
                this.Style = x.List;
                this.body.Style = x.List.Body;

                this.painter.CursorColor = x.Cursor;
                this.collection.Style = x.ListItem;
            }
        );

        vm.Enabled.Bind(x => { this.Enabled = x; });

        // VM events
        vm.EvListUpdated += this.onVmListUpdated;
        vm.EvItemUpdated += this.onVmItemUpdated;
        vm.EvThumbnailResized += this.onVmThumbnailResized;

        // Body events

        this.body.EvFocusedByClick += this.onBodyFocusedByClick;
        this.body.LostFocus += this.onBodyLostFocus; // different from control's one
        this.body.EvGrab += this.onBodyGrab;
        this.body.EvRelease += this.onBodyRelease;
        this.body.EvNavigationKeyDown += this.onBodyNavigationKeyDown;
        this.body.EvShortcutKeyDown += this.onBodyShortcutKeyDown;

        // Item events

        this.collection.ItemActionSelect.EvExclusiveSelect += this.onItemActionExclusiveSelect;
        this.collection.ItemActionSelect.EvContiguousCheck += this.onItemActionContiguousCheck;
        this.collection.ItemActionSelect.EvSwitchCheck += this.onItemActionSwitchCheck;
        this.collection.ItemActionSelect.EvShowContextMenu += this.onItemActionShowContextMenu;

        this.collection.ItemActionDrag.EvDragStart += this.onItemActionDragStart;
        this.collection.ItemActionDrag.EvDragMove += this.onItemActionDragMove;
        this.collection.ItemActionDrag.EvDragEnd += this.onItemActionDragEnd;
        this.collection.ItemActionDrag.EvDragCancel += this.onItemActionDragCancel;
    }

    #region VM events

    /// <summary>
    /// Discards the current rows and builds one new row per info, in array order. Reset then
    /// replaces the collection contents in one step; an empty array leaves an empty list.
    /// </summary>
    private void onVmListUpdated(SpriteEditor.DataTransferObject.SpriteListItemInformation[] infos)
    {
        var items = new List<SpriteAnimationListViewItem>();

        foreach (var info in infos)
        {
            var item = new SpriteAnimationListViewItem(info, this.DpiScale, this.Font);
            items.Add(item);

            // Focus state is applied before Reset, using the body's focus as it is at this moment.
            this.updateItemFocusInfo(item);
        }

        this.collection.Reset(items);
    }

    private void onVmItemUpdated(SpriteEditor.DataTransferObject.SpriteListItemInformation info)
    {
        // info.Index is used directly as a position, so it must fall within the rows built by the
        // last list update.
        var item = this.collection[info.Index];
        // The scroll decision is taken before SetInfo overwrites the state. The list scrolls only
        // when a row goes from unselected to selected; a row that was already selected does not
        // scroll again.
        var scroll = !item.StateSelect.Selected && info.Selected;

        item.SetInfo(info);
        this.updateItemFocusInfo(item);

        if (scroll)
        {
            this.body.ScrollIntoView(item.StateBase.Bounds);
        }
    }

    /// <summary>
    /// Only selected or checked rows mirror the body's focus and get ZIndex 1; every other row is
    /// unfocused with ZIndex 0. Callers rerun this whenever selection or body focus changes.
    /// </summary>
    private void updateItemFocusInfo(SpriteAnimationListViewItem item)
    {
        if (item.StateSelect.Selected || item.StateSelect.Checked)
        {
            item.StateSelect.Focused = this.body.Focused;
            item.StateBase.ZIndex = 1;
        }
        else
        {
            item.StateSelect.Focused = false;
            item.StateBase.ZIndex = 0;
        }
    }

    /// <summary>
    /// A thumbnail resize changes row heights, so the layout is recomputed against the current body
    /// size.
    /// </summary>
    private void onVmThumbnailResized()
    {
        this.layout.Layout(this.body.Size);
    }

    #endregion

    #region Body events

    /// <summary>
    /// Moves the selection one row with Up or Down, starting from the first row marked focused. If
    /// no row is focused, index stays -1: Up clamps -2 to 0 and Down clamps 0 to 0, so both select
    /// the first row. On the last of 5 rows, Down clamps 5 to 4, which equals the index, so nothing
    /// happens. Any other key is ignored.
    /// </summary>
    private void onBodyNavigationKeyDown(EditorKeyEventArgs args)
    {
        if (this.collection.Count == 0) { return; }

        var index = -1;

        for (var i = 0; i < this.collection.Count; i++)
        {
            if (this.collection[i].StateSelect.Focused)
            {
                index = i;
                break;
            }
        }

        var moved = 0;

        if (args.KeyCode == System.Windows.Forms.Keys.Up)
        {
            moved = Nztk.Clamp(index - 1, 0, this.collection.Count - 1);
        }
        else if (args.KeyCode == System.Windows.Forms.Keys.Down)
        {
            moved = Nztk.Clamp(index + 1, 0, this.collection.Count - 1);
        }
        else
        {
            return;
        }

        if (moved != index)
        {
            // Goes through the same handler as a mouse click, so the view model performs the
            // exclusive select.
            this.onItemActionExclusiveSelect(this.collection[moved]);
        }
    }

    /// <summary>
    /// Tells the view model first, then recomputes focus on every row and repaints so the selected
    /// rows show as focused.
    /// </summary>
    private void onBodyFocusedByClick()
    {
        this.vm.Focus();

        for (var i = 0; i < this.collection.Count; i++)
        {
            this.updateItemFocusInfo(this.collection[i]);
        }

        this.body.Invalidate();
    }

    /// <summary>
    /// Recomputing after focus is lost clears Focused on every row, because the body is no longer
    /// focused.
    /// </summary>
    private void onBodyLostFocus(object? sender, EventArgs e)
    {
        for (var i = 0; i < this.collection.Count; i++)
        {
            this.updateItemFocusInfo(this.collection[i]);
        }

        this.body.Invalidate();
    }

    /// <summary>
    /// Body grab and release are reported to the shared UI state as the start and end of a drag.
    /// </summary>
    private void onBodyGrab()
    {
        this.uiState.DragStart();
    }

    private void onBodyRelease()
    {
        this.uiState.DragEnd();
    }

    private void onBodyShortcutKeyDown(EditorKeyEventArgs args)
    {
        // Shortcut keys reach the view model only while the UI state allows key input.
        if (this.uiState.KeyInputPermission)
        {
            this.vm.ShortcutKeyDown(args);
        }
    }

    #endregion

    #region Item events

    /// <summary>
    /// Rows of any other type are ignored; the view model receives the row's position in the
    /// collection.
    /// </summary>
    private void onItemActionExclusiveSelect(IAdvancedListViewItem sender)
    {
        if (sender is SpriteAnimationListViewItem item)
        {
            this.vm.ExclusiveSelect(this.collection.IndexOf(item));
        }
    }

    private void onItemActionContiguousCheck(IAdvancedListViewItem sender)
    {
        if (sender is SpriteAnimationListViewItem item)
        {
            this.vm.ContiguousCheck(this.collection.IndexOf(item));
        }
    }

    private void onItemActionSwitchCheck(IAdvancedListViewItem sender)
    {
        if (sender is SpriteAnimationListViewItem item)
        {
            this.vm.SwitchCheck(this.collection.IndexOf(item));
        }
    }

    private void onItemActionShowContextMenu(IAdvancedListViewItem item)
    {
        // The menu is created on first use and reused afterwards; it opens at the screen position
        // of the mouse cursor.
        this.menu ??= new SpriteAnimationListViewContextMenu(this.vm.ContextMenuViewModel);
        this.menu.Show(Cursor.Position);
    }

    private void onItemActionDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // Collects every selected or checked row in list order, and each one renders its own ghost
        // image.
        var selected = this.collection.ToArray().Where(x => x.StateSelect.Selected || x.StateSelect.Checked);
        var bitmaps = new List<Bitmap>();

        foreach (var item in selected)
        {
            bitmaps.Add(item.CreateGhostBitmap());
        }

        Bitmap bitmap;

        // A single row's bitmap is used as is. Several rows are stacked top to bottom on a bitmap
        // as wide as the first row and as tall as all rows together. For example, heights 28, 28
        // and 24 give an 80-pixel bitmap with rows drawn at y 0, 28 and 56. Each row bitmap is
        // disposed once it has been copied.
        if (bitmaps.Count == 1)
        {
            bitmap = bitmaps[0];
        }
        else
        {
            bitmap = new Bitmap(bitmaps[0].Width, bitmaps.Sum(x => x.Height));

            using (var g = Graphics.FromImage(bitmap))
            {
                var y = 0;

                foreach (var row in bitmaps)
                {
                    g.DrawImage(row, 0, y);
                    y += row.Height;

                    row.Dispose();
                }
            }
        }

        // The ghost is tinted with the normal row background from the stored style, placed at the
        // cursor and shown.
        this.ghost = new DragGhost(bitmap, this.style.ListItem.Body.Normal.Back.ToColor(), 0.6f);
        this.ghost.SetLocation(Cursor.Position);
        this.ghost.Show();
    }

    private void onItemActionDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // The drag location is offset by the dragged row's position, giving a point in the same
        // space the layout uses for hit testing.
        var base_x = sender.StateBase.X;
        var base_y = sender.StateBase.Y;
        var pos = new Point(
            base_x + drag.Location.X,
            base_y + drag.Location.Y
        );

        var status = this.layout.GetMoveToStatus(pos);

        // A None result leaves the pointer as it was. Otherwise, After targets the slot past the
        // row: Index 3 with After asks CanMove(4), and Before asks CanMove(3).
        if (status.Position != StandardListViewMoveToPosition.None)
        {
            if (this.vm.CanMove(status.Index + (status.Position == StandardListViewMoveToPosition.After ? 1 : 0)))
            {
                this.moveToPointer.Set(status);
            }
            else
            {
                this.moveToPointer.Disable();
            }
        }

        this.ghost?.SetLocation(Cursor.Position);
    }

    private void onItemActionDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // A drop moves anything only when the pointer is enabled, using the same slot formula as
        // the drag move. The pointer and ghost are then cleared so the next drag starts fresh.
        if (this.moveToPointer.Enabled)
        {
            this.vm.MoveSprites(this.moveToPointer.Index + (this.moveToPointer.Position == StandardListViewMoveToPosition.After ? 1 : 0));
            this.moveToPointer.Disable();
        }

        this.ghost?.Close();
        this.ghost = null;
    }

    private void onItemActionDragCancel(
        IAdvancedListViewItem item
    )
    {
        // Cancelling clears the drop marker and the ghost without moving anything.
        this.moveToPointer.Disable();

        this.ghost?.Close();
        this.ghost = null;
    }

    #endregion
}
