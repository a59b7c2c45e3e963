/*
 * Carries commands from single palette chips up to collection-level events. Each chip owns an item
 * action, which raises events tagged with that chip. The collection action subscribes to them and
 * raises them again with the same sender, so listeners attach once instead of to every chip.
 */
namespace SpriteEditor;

internal class PaletteListViewItemAction {
	private IAdvancedListViewItem item;

	/// <summary>
	/// Each event starts with an empty handler, so Invoke always has a delegate even when nothing
	/// has subscribed.
	/// </summary>
	public event Action <IAdvancedListViewItem> EvMainColorSelect = _ => {};
	public event Action <IAdvancedListViewItem> EvSubColorSelect = _ => {};
	public event Action <IAdvancedListViewItem> EvMarqueeDeselect = _ => {};
	public event Action <IAdvancedListViewItem> EvMarqueeShowContextMenu = _ => {};

	public PaletteListViewItemAction (IAdvancedListViewItem item) {
		this.item = item;
	}

	public void MainColorSelect () {
		this.EvMainColorSelect.Invoke (this.item);
	}

	public void SubColorSelect () {
		this.EvSubColorSelect.Invoke (this.item);
	}

	public void MarqueeDeselect () {
		this.EvMarqueeDeselect.Invoke (this.item);
	}

	public void MarqueeShowContextMenu () {
		this.EvMarqueeShowContextMenu.Invoke (this.item);
	}
}

internal class PaletteListViewCollectionItemAction {
	public event Action <IAdvancedListViewItem> EvMainColorSelect = _ => {};
	public event Action <IAdvancedListViewItem> EvSubColorSelect = _ => {};
	public event Action <IAdvancedListViewItem> EvMarqueeDeselect = _ => {};
	public event Action <IAdvancedListViewItem> EvMarqueeShowContextMenu = _ => {};

	/// <summary>
	/// Each call adds another subscription, so attaching the same item action twice makes each of
	/// its events fire twice. Call RemoveItemAction with the same instance to detach it.
	/// </summary>
	public void SetItemAction (PaletteListViewItemAction itemAction) {
		itemAction.EvMainColorSelect += this.onMainColorSelect;
		itemAction.EvSubColorSelect += this.onSubColorSelect;
		itemAction.EvMarqueeDeselect += this.onMarqueeDeselect;
		itemAction.EvMarqueeShowContextMenu += this.onMarqueeShowContextMenu;
	}

	public void RemoveItemAction (PaletteListViewItemAction itemAction) {
		itemAction.EvMainColorSelect -= this.onMainColorSelect;
		itemAction.EvSubColorSelect -= this.onSubColorSelect;
		itemAction.EvMarqueeDeselect -= this.onMarqueeDeselect;
		itemAction.EvMarqueeShowContextMenu -= this.onMarqueeShowContextMenu;
	}

	/// <summary>
	/// The relays pass the sender through unchanged, which lets the list view find the chip's
	/// index.
	/// </summary>
	private void onMainColorSelect (IAdvancedListViewItem sender) {
		this.EvMainColorSelect.Invoke (sender);
	}

	private void onSubColorSelect (IAdvancedListViewItem sender) {
		this.EvSubColorSelect.Invoke (sender);
	}

	public void onMarqueeDeselect (IAdvancedListViewItem sender) {
		this.EvMarqueeDeselect.Invoke (sender);
	}

	public void onMarqueeShowContextMenu (IAdvancedListViewItem sender) {
		this.EvMarqueeShowContextMenu.Invoke (sender);
	}
}
