/*
 * Shows the palette as a scrollable grid of colour chips and turns mouse and key input on it into
 * view-model calls. The constructor builds one item collection that the layout, operation, painter
 * and body all share. It then binds theme, settings, tool and marquee state from the view model
 * into those parts. When the view model reports a list change, chips are updated in place or
 * rebuilt. Events raised by a chip pass up through the collection's action relays to the handlers
 * here, which turn the chip into its palette index before calling the view model.
 */
namespace SpriteEditor;

using System.Drawing;

using Domain.Palette;

using ViewModel;

using Windows;

internal class PaletteListView : ScrollablePanel, IDefocusablePanel {
	public DefocusAgent DefocusAgent { get; } = new (false);

	private PaletteListViewModel vm;
	private UiStateService uiState;
	private PaletteListViewItemCollection collection;
	private PaletteListViewLayout layout;
	private StandardListViewOperation operation;
	private PaletteListViewPainter painter;
	private AdvancedListViewBody body;

	private PaletteListViewContextMenu menu;

	public PaletteListView (PaletteListViewModel vm, UiStateService uiState) {
		this.vm = vm;
		this.uiState = uiState;

		// The collection is created first because layout, operation, painter and body each take
		// it, so all four work on the same items.
		this.collection = new ();
		this.layout = new (this.collection);
		this.operation = new (this.collection, true);
		this.painter = new (this.collection, this.layout);
		this.body = new (this.collection, this.layout, this.operation, this.painter, false);
		this.menu = new (vm.ContextMenuViewModel);

		this.Body = this.body;
		this.ScrollBar.Width = this.DpiRound(12);

		this.Controls.Add(this.DefocusAgent);

		// Theme changes restyle the panel, the body and the painter's base colour, and hand the
		// transparency pattern to the collection for its chips.
		this.vm.Bind.Theme.Palette(this, x => {
			this.Style = x.List;
			this.body.Style = x.List.Body;
			this.painter.BaseColor = x.Components.Window.Back;

			this.collection.SetTransparentPattern(x.TransparentPattern);
		});

		// Chip size goes to both the collection and the painter before the layout is recomputed
		// for the body's current size, so the grid is laid out with the new size.
		this.vm.Bind.Settings(this, x => {
			this.collection.SetChipSize(x.PaletteChipSize);
			this.painter.SetChipSize(x.PaletteChipSize);
			this.layout.Layout(this.body.Size);
		});

		this.vm.Enabled.Bind(x => {
			this.Enabled = x;
		});

		// Choosing the marquee tool also switches the body to the drawing cursor; any other tool
		// restores the default cursor.
		this.vm.CurrentTool.Bind(this, x => {
			this.collection.SetCurrentTool(x);

			if (x == PaletteToolType.Marquee)
				this.body.Cursor = WindowsGUI.Resources.GetCursorDraw();
			else
				this.body.Cursor = Cursors.Default;
		});

		this.vm.MarqueeEnabled.Bind(x => {
			if (x)
				this.painter.StartBorderAnimation();
			else
				this.painter.StopBorderAnimation();
		});

		this.vm.MarqueeFloating.Bind(x => {
			this.painter.IsMarqueeFloating = x;
		});

		this.vm.EvListUpdated += this.onVmListUpdated;

		this.body.EvFocusedByClick += this.onBodyFocusedByClick;
		this.body.EvGrab += this.onBodyGrab;
		this.body.EvRelease += this.onBodyRelease;
		this.body.EvShortcutKeyDown += this.onBodyShortcutKeyDown;

		// Whenever the layout's column count changes, the new count is forwarded to the view
		// model.
		this.layout.EvColumnCountChanged += () => this.vm.SendColumnCount(this.layout.ColumnCount);

		this.operation.EvMouseEnterItems += this.onMouseEnterItems;
		this.operation.EvMouseLeaveItems += this.onMouseLeaveItems;
		this.operation.EvMouseMoveBetweenItems += this.onMouseMoveBetweenItems;

		this.collection.ItemActionPalette.EvMainColorSelect += this.onMainColorSelect;
		this.collection.ItemActionPalette.EvSubColorSelect += this.onSubColorSelect;

		this.collection.ItemActionCursorDrag.EvDragStart += this.onCursorDragStart;
		this.collection.ItemActionCursorDrag.EvDragMove += this.onCursorDragMove;
		this.collection.ItemActionCursorDrag.EvDragEnd += this.onCursorDragEnd;
		this.collection.ItemActionCursorDrag.EvDragCancel += this.onCursorDragCancel;

		this.collection.ItemActionPalette.EvMarqueeDeselect += this.onMarqueeDeselect;
		this.collection.ItemActionPalette.EvMarqueeShowContextMenu += this.onMarqueeShowContextMenu;

		this.collection.ItemActionMarqueeSelectDrag.EvSelectDragStart += this.onMarqueeSelectingDragStart;
		this.collection.ItemActionMarqueeSelectDrag.EvSelectDragMove += this.onMarqueeSelectingDragMove;
		this.collection.ItemActionMarqueeSelectDrag.EvSelectDragEnd += this.onMarqueeSelectingDragEnd;
		this.collection.ItemActionMarqueeSelectDrag.EvSelectDragCancel += this.onMarqueeSelectingDragCancel;

		this.collection.ItemActionMarqueeSelectDrag.EvTranslateDragStart += this.onMarqueeTranslatingDragStart;
		this.collection.ItemActionMarqueeSelectDrag.EvTranslateDragMove += this.onMarqueeTranslatingDragMove;
		this.collection.ItemActionMarqueeSelectDrag.EvTranslateDragEnd += this.onMarqueeTranslatingDragEnd;
		this.collection.ItemActionMarqueeSelectDrag.EvTranslateDragCancel += this.onMarqueeTranslatingDragCancel;
	}

	/// <summary>
	/// Fetches the current item info from the view model. When the counts match, each existing chip
	/// is updated in place, which keeps the RGBVisible value it got when it was created. Otherwise
	/// every chip is recreated at the current DPI scale and the collection is reset. For a 16-entry
	/// palette, chips 1 to 15 get RGBVisible true and chip 0 gets false.
	/// </summary>
	private void onVmListUpdated () {
		var info = this.vm.GetItemsInfo ();

		if (this.collection.Count == info.Count) {
			for (var i = 0; i < info.Count; i++)
				this.collection[i].SetInfo (info[i]);

			return;
		}

		var items = new PaletteListViewItem[info.Count];

		for (var i = 0; i < items.Length; i++) {
			items[i] = new (info[i], this.DpiScale);

			items[i].StatePalette.RGBVisible = i > 0;
		}

		this.collection.Reset (items);
	}

	private void onBodyFocusedByClick () {
		this.vm.Focus ();
	}

	/// <summary>
	/// Grab and release on the body mark the start and end of a drag in the shared UI state.
	/// </summary>
	private void onBodyGrab () {
		this.uiState.DragStart ();
	}

	private void onBodyRelease () {
		this.uiState.DragEnd ();
	}

	/// <summary>
	/// Shortcut keys reach the view model only while the UI state grants key input.
	/// </summary>
	private void onBodyShortcutKeyDown (EditorKeyEventArgs args) {
		if (this.uiState.KeyInputPermission)
			this.vm.ShortcutKeyDown (args);
	}

	/// <summary>
	/// Hovering a chip shows its palette index in the status display, and leaving the chips clears
	/// it.
	/// </summary>
	private void onMouseEnterItems (IAdvancedListViewItem sender) {
		if (sender is PaletteListViewItem item)
			this.vm.SetStatusDisplay (this.collection.IndexOf (item));
	}

	private void onMouseLeaveItems (IAdvancedListViewItem sender) {
		this.vm.ClearStatusDisplay ();
	}

	private void onMouseMoveBetweenItems (IAdvancedListViewItem prev, IAdvancedListViewItem next) {
		if (next is PaletteListViewItem item)
			this.vm.SetStatusDisplay (this.collection.IndexOf (item));
	}

	/// <summary>
	/// A chip's position in the collection is its palette index. It is narrowed to a byte because
	/// the view model takes byte indexes.
	/// </summary>
	private void onMainColorSelect (IAdvancedListViewItem sender) {
		if (sender is PaletteListViewItem item)
			this.vm.SetMainColorIndex ((byte) this.collection.IndexOf(item));
	}

	private void onSubColorSelect (IAdvancedListViewItem sender) {
		if (sender is PaletteListViewItem item)
			this.vm.SetSubColorIndex ((byte) this.collection.IndexOf (item));
	}

	private void onCursorDragStart (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		if (sender is PaletteListViewItem item)
			this.vm.CursorDragStart ((byte) this.collection.IndexOf (item));
	}

	/// <summary>
	/// The drag location is added to the chip's own position, and the layout maps that point back
	/// to the index under the pointer. For a chip at (36, 18) dragged by (25, 4), the layout is
	/// asked about (61, 22).
	/// </summary>
	private void onCursorDragMove (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		if (sender is PaletteListViewItem item) {
			var p = new Point (item.StateBase.X + drag.Location.X, item.StateBase.Y + drag.Location.Y);

			this.vm.CursorDragMove ((byte) this.layout.GetItemIndex (p));
		}
	}

	private void onCursorDragEnd (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		this.vm.CursorDragEnd ();
	}

	private void onCursorDragCancel (IAdvancedListViewItem sender) {
		this.vm.CursorDragCancel ();
	}

	private void onMarqueeDeselect (IAdvancedListViewItem sender) {
		this.vm.DisableMarquee ();
	}

	/// <summary>
	/// Handles a right click with the marquee tool in three cases. On a selected chip, the menu
	/// opens at the pointer. On an unselected chip while other chips are selected, the selection is
	/// dropped and no menu appears. With nothing selected, an immediate start and end selects just
	/// that chip, and then the menu opens.
	/// </summary>
	private void onMarqueeShowContextMenu (IAdvancedListViewItem sender) {
		if (sender is not PaletteListViewItem item)
			return;

		if (item.StateMarquee.Selected) {
			this.menu.Show (Cursor.Position);
			return;
		}

		var anySelect = this.collection.ToArray ().Any (x => x.StateMarquee.Selected);

		if (anySelect) {
			this.vm.DisableMarquee ();
			return;
		}

		this.vm.MarqueeSelectDragStart ((byte) this.collection.IndexOf (item), false, false);
		this.vm.MarqueeSelectDragEnd ();

		this.menu.Show (Cursor.Position);
	}

	private void onMarqueeSelectingDragStart (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag, bool isAdd, bool isContiguous) {
		if (sender is not PaletteListViewItem item)
			return;

		isAdd = isContiguous;
		isContiguous = false;

		this.vm.MarqueeSelectDragStart ((byte) this.collection.IndexOf (item), isAdd, isContiguous);
	}

	/// <summary>
	/// Uses the same chip-plus-offset mapping as the cursor drag to find the index under the
	/// pointer.
	/// </summary>
	private void onMarqueeSelectingDragMove (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		if (sender is PaletteListViewItem item) {
			var p = new Point (item.StateBase.X + drag.Location.X, item.StateBase.Y + drag.Location.Y);

			this.vm.MarqueeSelectDragMove ((byte) this.layout.GetItemIndex (p));
		}
	}

	private void onMarqueeSelectingDragEnd (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		this.vm.MarqueeSelectDragEnd ();
	}

	private void onMarqueeSelectingDragCancel (IAdvancedListViewItem sender) {
		this.vm.MarqueeSelectDragCancel ();
	}

	private void onMarqueeTranslatingDragStart (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		if (sender is PaletteListViewItem item)
			this.vm.MarqueeTranslateDragStart ((byte) this.collection.IndexOf (item));
	}

	/// <summary>
	/// Maps the pointer to a target index in the same way while the selection is being moved.
	/// </summary>
	private void onMarqueeTranslatingDragMove (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		if (sender is PaletteListViewItem item) {
			var p = new Point (item.StateBase.X + drag.Location.X, item.StateBase.Y + drag.Location.Y);

			this.vm.MarqueeTranslateDragMove ((byte) this.layout.GetItemIndex (p));
		}
	}

	private void onMarqueeTranslatingDragEnd (IAdvancedListViewItem sender, IReadOnlyDragAndDrop drag) {
		this.vm.MarqueeTranslateDragEnd ();
	}

	private void onMarqueeTranslatingDragCancel (IAdvancedListViewItem sender) {
		this.vm.CursorDragCancel ();
	}
}
