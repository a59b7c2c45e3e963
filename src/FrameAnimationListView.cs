/*
 * Shows the animation's frames as a vertical list and turns pointer and key actions into calls on
 * the frame animation view model, naming frames by hash or by target slot. The view model drives
 * what is shown: a list update rebuilds every item, while an item update refreshes one item in
 * place. The layout, operation, painter and body share one item collection, and the painter and
 * the drag handlers share the move-to pointer. So a drop slot set during a drag is both what is
 * drawn and what the drop uses. Item focus follows the body's focus and is refreshed whenever
 * items are rebuilt or the body gains or loses focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// List of the animation's frames. Selection, checking, renaming and reordering are forwarded to
/// the view model by frame hash or slot index, and item state is rebuilt from what it sends back.
/// </summary>
internal class FrameAnimationListView : ScrollablePanel, IDefocusablePanel
{
    public DefocusAgent DefocusAgent { get; } = new(false);

    private SpriteEditor.ViewModel.FrameAnimationListViewModel vm;
    private SpriteEditor.Windows.UiStateService uiState;

    private FrameAnimationListViewItemCollection collection;

    private StandardListViewMoveToPointer moveToPointer;
    private StandardListViewLayoutVertical layout;

    private StandardListViewOperation operation;
    private StandardListViewPainter painter;

    private AdvancedListViewBody body;

    private FrameAnimationListViewContextMenu? menu;
    private DragGhost? ghost;

    /// <summary>
    /// Set by the theme binding in the constructor; the drag ghost later takes its background
    /// colour from it.
    /// </summary>
    private SqStylePackFrameAnimation style = null!;

    public FrameAnimationListView(
        SpriteEditor.ViewModel.FrameAnimationListViewModel vm,
        SpriteEditor.Windows.UiStateService uiState
    )
    {
        this.vm = vm;
        this.uiState = uiState;

        this.collection = new();

        // Shared with the painter, which draws the drop marker, and with the drag handlers, which
        // set and read it.
        this.moveToPointer = new();
        this.layout = new(this.collection);

        this.operation = new(this.collection, true);
        this.painter = new(this.collection, this.moveToPointer);
        this.body = new(this.collection, this.layout, this.operation, this.painter, false);
        // Hands the body to the base panel, which scrolls it.
        this.Body = this.body;

        this.ScrollBar.Width = this.DpiRound(12);

        this.Controls.Add(this.DefocusAgent);

        // Bindings

        vm.Bind.Theme.FrameAnimation(this,
            x =>
            {
                this.painter.BaseColor = x.Components.Window.Back;

                // The whole pack is kept so that onItemActionDragStart can read the list item
                // colours after the binding has run.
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

        // Body events

        this.body.EvFocusedByClick += this.onBodyFocusedByClick;
        this.body.LostFocus += this.onBodyLostFocus;
        this.body.EvGrab += this.onBodyGrab;
        this.body.EvRelease += this.onBodyRelease;
        this.body.EvNavigationKeyDown += this.onBodyNavigationKeyDown;
        this.body.EvShortcutKeyDown += this.onBodyShortcutKeyDown;

        // Item events

        this.collection.ItemActionSelect.EvExclusiveSelect += this.onItemActionExclusiveSelect;
        this.collection.ItemActionSelect.EvContiguousCheck += this.onItemActionContiguousCheck;
        this.collection.ItemActionSelect.EvSwitchCheck += this.onItemActionSwitchCheck;
        this.collection.ItemActionSelect.EvShowContextMenu += this.onItemActionShowContextMenu;
        this.collection.ItemActionFrameAnimation.EvRename += this.onItemActionRename;

        this.collection.ItemActionDrag.EvDragStart += this.onItemActionDragStart;
        this.collection.ItemActionDrag.EvDragMove += this.onItemActionDragMove;
        this.collection.ItemActionDrag.EvDragEnd += this.onItemActionDragEnd;
        this.collection.ItemActionDrag.EvDragCancel += this.onItemActionDragCancel;
    }

    #region VM events

    /// <summary>
    /// Replaces every item with new ones built from the view model's data, at the current DPI scale
    /// and font. Focus info is set on each item before the collection is reset.
    /// </summary>
    private void onVmListUpdated(SpriteEditor.DataTransferObject.FrameAnimationItemInformation[] infos)
    {
        var items = new List<FrameAnimationListViewItem>();

        foreach (var info in infos)
        {
            var item = new FrameAnimationListViewItem(info, this.DpiScale, this.Font);
            items.Add(item);

            this.updateItemFocusInfo(item);
        }

        this.collection.Reset(items);
    }

    private void onVmItemUpdated(SpriteEditor.DataTransferObject.FrameAnimationItemInformation info)
    {
        // The item must already be in the collection; it is matched by frame hash.
        var item = this.collection.ToArray().First(x => x.Hash == info.Hash);
        // Scroll only when the item turns selected now.
        var scroll = !item.StateSelect.Selected && info.Selected;

        item.SetInfo(info);
        this.updateItemFocusInfo(item);

        if (scroll)
        {
            this.body.ScrollIntoView(item.StateBase.Bounds);
        }
    }

    /// <summary>
    /// Only selected or checked items mirror the body's focus and get ZIndex 1; every other item is
    /// unfocused with ZIndex 0. Each caller re-runs this whenever the selection or the body's focus
    /// changes.
    /// </summary>
    private void updateItemFocusInfo(FrameAnimationListViewItem item)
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

    #endregion

    #region Body events

    /// <summary>
    /// Up and Down select the frame above or below the focused one.
    /// </summary>
    private void onBodyNavigationKeyDown(EditorKeyEventArgs args)
    {
        if (this.collection.Count == 0) { return; }

        // Stays -1 when no item is focused, which is the case while the body lacks focus.
        var index = -1;

        for (var i = 0; i < this.collection.Count; i++)
        {
            if (this.collection[i].StateSelect.Focused)
            {
                index = i;
                break;
            }
        }

        int moved;

        if (args.KeyCode == Keys.Up)
        {
            // With no focused item, index -1 clamps to 0 for both keys, so the first frame is
            // selected. For example, with 5 items Up gives Clamp(-2, 0, 4) = 0 and Down gives
            // Clamp(0, 0, 4) = 0. At either end the clamp returns the same index, and nothing is
            // selected.
            moved = Nztk.Clamp(index - 1, 0, this.collection.Count - 1);
        }
        else if (args.KeyCode == Keys.Down)
        {
            moved = Nztk.Clamp(index + 1, 0, this.collection.Count - 1);
        }
        else
        {
            return;
        }

        if (moved != index)
        {
            // Selection goes through the same path as a click, so the view model decides and then
            // sends the item update back.
            this.onItemActionExclusiveSelect(this.collection[moved]);
        }
    }

    private void onBodyFocusedByClick()
    {
        this.vm.Focus();

        // The body's Focused value has just changed, so every item's focus flag is recomputed and
        // the body is repainted.
        for (var i = 0; i < this.collection.Count; i++)
        {
            this.updateItemFocusInfo(this.collection[i]);
        }

        this.body.Invalidate();
    }

    private void onBodyLostFocus(object? sender, EventArgs e)
    {
        for (var i = 0; i < this.collection.Count; i++)
        {
            this.updateItemFocusInfo(this.collection[i]);
        }

        this.body.Invalidate();
    }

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
        // Keys are passed to the view model only while the UI state allows key input.
        if (this.uiState.KeyInputPermission)
        {
            this.vm.ShortcutKeyDown(args);
        }
    }

    #endregion

    #region Item events

    private void onItemActionExclusiveSelect(IAdvancedListViewItem sender)
    {
        if (sender is FrameAnimationListViewItem item)
        {
            this.vm.ExclusiveSelect(item.Hash);
        }
    }

    private void onItemActionContiguousCheck(IAdvancedListViewItem sender)
    {
        if (sender is FrameAnimationListViewItem item)
        {
            this.vm.ContiguousCheck(item.Hash);
        }
    }

    private void onItemActionSwitchCheck(IAdvancedListViewItem sender)
    {
        if (sender is FrameAnimationListViewItem item)
        {
            this.vm.SwitchCheck(item.Hash);
        }
    }

    private void onItemActionShowContextMenu(IAdvancedListViewItem item)
    {
        // The menu is created on first use and reused after that.
        this.menu ??= new FrameAnimationListViewContextMenu(this.vm.ContextMenuViewModel);
        this.menu.Show(Cursor.Position);
    }

    private void onItemActionRename(IAdvancedListViewItem item)
    {
        this.vm.ShowDialogRenameFrame();
    }

    /// <summary>
    /// The ghost shows every selected or checked frame, stacked in list order.
    /// </summary>
    private void onItemActionDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        var selected = this.collection.ToArray().Where(x => x.StateSelect.Selected || x.StateSelect.Checked);
        var bitmaps = new List<Bitmap>();

        foreach (var item in selected)
        {
            bitmaps.Add(item.CreateGhostBitmap());
        }

        Bitmap bitmap;

        // A single row is used as it is; it is not disposed here because the ghost receives it.
        if (bitmaps.Count == 1)
        {
            bitmap = bitmaps[0];
        }
        else
        {
            // Rows are stacked top to bottom. The image takes the first row's width and the summed
            // heights, and each row is disposed once it has been drawn.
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

        this.ghost = new DragGhost(bitmap, this.style.ListItem.Body.Normal.Back.ToColor(), 0.6f);
        this.ghost.SetLocation(Cursor.Position);
        this.ghost.Show();
    }

    private void onItemActionDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // The drag location is relative to the dragged item; the item's origin gives list
        // coordinates.
        var pos = new Point(
            sender.StateBase.X + drag.Location.X,
            sender.StateBase.Y + drag.Location.Y
        );

        // When the pointer is over no item, the move-to pointer keeps its last state.
        var status = this.layout.GetMoveToStatus(pos);

        if (status.Position != StandardListViewMoveToPosition.None)
        {
            // An After drop targets the slot past the item.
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
        // The drop uses the same slot rule as the check during the move, and it only happens if
        // the last checked slot was accepted.
        if (this.moveToPointer.Enabled)
        {
            this.vm.MoveFrames(this.moveToPointer.Index + (this.moveToPointer.Position == StandardListViewMoveToPosition.After ? 1 : 0));
            this.moveToPointer.Disable();
        }

        this.ghost?.Close();
        this.ghost = null;
    }

    private void onItemActionDragCancel(IAdvancedListViewItem item)
    {
        // A cancelled drag moves nothing, but it clears the marker and the ghost just as a drop
        // does.
        this.moveToPointer.Disable();

        this.ghost?.Close();
        this.ghost = null;
    }

    #endregion
}
