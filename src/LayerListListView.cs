/*
 * Shows the layer list as a scrollable, themed list whose rows are rebuilt from the view model's
 * layer information, and sends user actions back to the view model by layer hash. The constructor
 * gives one item collection to the layout, operation, painter and list body, then subscribes to
 * view-model, body and collection events. Clicks, checks, visibility and folder toggles, renames
 * and menu requests travel from each item through the collection's action relays into the handlers
 * here. During a drag, a ghost image follows the cursor while the move pointer holds a target, and
 * the target reaches the view model only on drag end.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;
using System.Linq;

namespace SpriteEditor;

internal class LayerListListView : ScrollablePanel, IDefocusablePanel
{
    public DefocusAgent DefocusAgent { get; } = new DefocusAgent(false);

    private LayerListListViewModel vm;
    private UiStateService uiState;

    private LayerListListViewItemCollection collection;
    private LayerListListViewMoveToPointer moveToPointer;
    private LayerListListViewLayout layout;
    private StandardListViewOperation operation;
    private LayerListListViewPainter painter;
    private AdvancedListViewBody body;

    private LayerListListViewContextMenu? menu;
    private DragGhost? ghost;

    /// <summary>
    /// Assigned in the theme callback below and null until that callback runs; drag start reads it
    /// for the ghost's background colour.
    /// </summary>
    private SqStylePackLayerList style = null!;

    public LayerListListView(LayerListListViewModel vm, UiStateService uiState)
    {
        this.vm = vm;
        this.uiState = uiState;

        // Created first because the layout, operation, painter and body all take this same
        // instance.
        collection = new LayerListListViewItemCollection();

        moveToPointer = new LayerListListViewMoveToPointer();
        layout = new LayerListListViewLayout(collection);
        operation = new StandardListViewOperation(collection, true);
        painter = new LayerListListViewPainter(collection, moveToPointer);

        body = new AdvancedListViewBody(collection, layout, operation, painter, false);
        Body = body;

        ScrollBar.Width = DpiRound(12);

        Controls.Add(DefocusAgent);
        // The callback pushes parts of the layer-list theme to the panel, body, painter and
        // collection, and the collection forwards the item style to every item it holds.
        vm.Bind.Theme.LayerList(this, x =>
        {
            painter.BaseColor = x.Components.Window.Back;

            style = x;
            Style = x.List;
            body.Style = x.List.Body;
            painter.CursorColor = x.Cursor;

            collection.Style = x.ListItem;
        });

        vm.Enabled.Bind(x =>
        {
            Enabled = x;
        });

        vm.EvListUpdated += onVmListUpdated;
        vm.EvItemUpdated += onVmItemUpdated;

        body.EvFocusedByClick += onBodyFocusedByClick;
        body.LostFocus += onBodyLostFocus;
        body.EvGrab += onBodyGrab;
        body.EvRelease += onBodyRelease;
        body.EvShortcutKeyDown += onBodyShortcutKeyDown;
        // These events fire only for items whose actions the collection has joined to its relays,
        // which happens as items are added.
        collection.ItemActionSelect.EvExclusiveSelect += onItemActionExclusiveSelect;
        collection.ItemActionSelect.EvContiguousCheck += onItemActionContiguousCheck;
        collection.ItemActionSelect.EvSwitchCheck += onItemActionSwitchCheck;
        collection.ItemActionLayerList.EvSwitchVisible += onItemActionSwitchVisible;
        collection.ItemActionLayerList.EvFolderIsOpen += onItemActionFolderIsOpen;
        collection.ItemActionLayerList.EvRename += onItemActionRename;
        collection.ItemActionSelect.EvShowContextMenu += onItemActionShowContextMenu;
        collection.ItemActionDrag.EvDragStart += onItemActionDragStart;
        collection.ItemActionDrag.EvDragMove += onItemActionDragMove;
        collection.ItemActionDrag.EvDragEnd += onItemActionDragEnd;
        collection.ItemActionDrag.EvDragCancel += onItemActionDragCancel;
    }

    /// <summary>
    /// Builds a new item for each entry in the given order and replaces the collection contents in
    /// one Reset call; focus state is set first, so items arrive already marked.
    /// </summary>
    private void onVmListUpdated(SpriteEditor.DataTransferObject.LayerListItemInformation[] infos)
    {
        var list = new System.Collections.Generic.List<LayerListListViewItem>();

        foreach (var info in infos)
        {
            var item = new LayerListListViewItem(info, DpiScale, Font);
            list.Add(item);

            updateItemFocusInfo(item);
        }

        collection.Reset(list);
    }

    private void onVmItemUpdated(SpriteEditor.DataTransferObject.LayerListItemInformation info)
    {
        // First needs an item with the same hash from the last full list; if none exists it throws
        // InvalidOperationException.
        var item = collection.ToArray().First(x => x.Hash == info.Hash);
        // Read before SetInfo overwrites StateSelect.Selected, so the row scrolls into view only
        // on the change from unselected to selected, not when an already selected row is
        // refreshed.
        var needToBeScrolledIntoView = !item.StateSelect.Selected && info.Selected;

        item.SetInfo(info);
        updateItemFocusInfo(item);

        if (needToBeScrolledIntoView)
        {
            body.ScrollIntoView(item.StateBase.Bounds);
        }
    }

    /// <summary>
    /// Selected or checked rows look focused only while the body has keyboard focus and get ZIndex
    /// 1; other rows are unfocused with ZIndex 0. Because this reads body.Focused, it has to run
    /// again whenever the body gains or loses focus.
    /// </summary>
    private void updateItemFocusInfo(LayerListListViewItem item)
    {
        if (item.StateSelect.Selected || item.StateSelect.Checked)
        {
            item.StateSelect.Focused = body.Focused;
            item.StateBase.ZIndex = 1;
        }
        else
        {
            item.StateSelect.Focused = false;
            item.StateBase.ZIndex = 0;
        }
    }

    /// <summary>
    /// Tells the view model this list has focus, then recomputes every row's focus flag and
    /// repaints.
    /// </summary>
    private void onBodyFocusedByClick()
    {
        vm.Focus();
        for (var i = 0; i < collection.Count; i++)
        {
            updateItemFocusInfo(collection[i]);
        }
        body.Invalidate();
    }

    /// <summary>
    /// body.Focused is now false, so every selected or checked row loses its focused look before
    /// the repaint.
    /// </summary>
    private void onBodyLostFocus(object? sender, System.EventArgs e)
    {
        for (var i = 0; i < collection.Count; i++)
        {
            updateItemFocusInfo(collection[i]);
        }
        body.Invalidate();
    }

    private void onBodyGrab()
    {
        uiState.DragStart();
    }

    private void onBodyRelease()
    {
        uiState.DragEnd();
    }

    private void onBodyShortcutKeyDown(EditorKeyEventArgs args)
    {
        // Shortcut keys go to the view model only while the shared UI state allows key input;
        // otherwise they are dropped.
        if (uiState.KeyInputPermission)
        {
            vm.ShortcutKeyDown(args);
        }
    }

    private void onItemActionExclusiveSelect(IAdvancedListViewItem sender)
    {
        if (sender is LayerListListViewItem item)
        {
            vm.ExclusiveSelect(item.Hash);
        }
    }

    private void onItemActionContiguousCheck(IAdvancedListViewItem sender)
    {
        if (sender is LayerListListViewItem item)
        {
            vm.ContiguousCheck(item.Hash);
        }
    }

    private void onItemActionSwitchCheck(IAdvancedListViewItem sender)
    {
        if (sender is LayerListListViewItem item)
        {
            vm.SwitchCheck(item.Hash);
        }
    }

    private void onItemActionSwitchVisible(IAdvancedListViewItem sender)
    {
        if (sender is LayerListListViewItem item)
        {
            vm.SwitchLayerVisible(item.Hash);
        }
    }

    private void onItemActionFolderIsOpen(IAdvancedListViewItem sender)
    {
        if (sender is LayerListListViewItem item)
        {
            vm.SwitchLayerFolderIsOpen(item.Hash);
        }
    }

    /// <summary>
    /// The menu is built on first use from the view model's menu model and reused afterwards; it
    /// opens at the screen cursor, not at the item.
    /// </summary>
    private void onItemActionShowContextMenu(IAdvancedListViewItem item)
    {
        if (menu is null)
        {
            menu = new LayerListListViewContextMenu(vm.ContextMenuViewModel);
        }

        menu.Show(System.Windows.Forms.Cursor.Position);
    }

    private void onItemActionRename(IAdvancedListViewItem item)
    {
        vm.ShowDialogRenameLayer();
    }

    private void onItemActionDragStart(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // The drag carries every selected or checked row in collection order, not only the row
        // under the pointer.
        var items = collection.ToArray().Where(x => x.StateSelect.Selected || x.StateSelect.Checked);
        var bitmaps = new System.Collections.Generic.List<System.Drawing.Bitmap>();
        foreach (var item in items)
        {
            bitmaps.Add(item.CreateGhostBitmap());
        }

        System.Drawing.Bitmap bitmap;
        // A single row's bitmap is used directly; several are stacked top to bottom into one
        // bitmap as wide as the first, so three 240x44 rows give 240x132, and each source bitmap
        // is disposed once drawn.
        if (bitmaps.Count == 1)
        {
            bitmap = bitmaps[0];
        }
        else
        {
            bitmap = new System.Drawing.Bitmap(bitmaps[0].Width, bitmaps.Sum(x => x.Height));
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
            {
                int y = 0;
                foreach (var bmp in bitmaps)
                {
                    g.DrawImage(bmp, 0, y);
                    y += bmp.Height;
                    bmp.Dispose();
                }
            }
        }
        ghost = new DragGhost(bitmap, style.ListItem.Body.Normal.Back.ToColor(), 0.6f);
        ghost.SetLocation(System.Windows.Forms.Cursor.Position);
        ghost.Show();
    }

    private void onItemActionDragMove(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // Adding the dragged item's X and Y to drag.Location turns it into a list-wide point,
        // which the layout resolves into a target index and position.
        var p = new System.Drawing.Point(sender.StateBase.X + drag.Location.X, sender.StateBase.Y + drag.Location.Y);
        var moveState = layout.GetMoveToState(p);
        // The pointer shows only targets the view model accepts; a refused target disables it, so
        // a drag end at that point moves nothing.
        if (vm.CanMove(moveState.Index, moveState.Position))
        {
            moveToPointer.Set(moveState);
        }
        else
        {
            moveToPointer.Disable();
        }
        ghost?.SetLocation(System.Windows.Forms.Cursor.Position);
    }

    private void onItemActionDragEnd(IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag)
    {
        // An enabled pointer means the last drag move found an accepted target; the ghost is
        // closed whether or not layers move.
        if (moveToPointer.Enabled)
        {
            vm.MoveLayers(moveToPointer.Index, moveToPointer.Position);
            moveToPointer.Disable();
        }
        ghost?.Close();
        ghost = null;
    }

    private void onItemActionDragCancel(IAdvancedListViewItem item)
    {
        // Cancelling never moves layers; it only hides the pointer and closes the ghost.
        if (moveToPointer.Enabled)
        {
            moveToPointer.Disable();
        }
        ghost?.Close();
        ghost = null;
    }
}
