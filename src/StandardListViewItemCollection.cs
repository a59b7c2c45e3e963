/*
 * Typed item collection for the multi-select list. Each added item gets the collection's shared
 * style, and its base, drag and select actions are registered with the matching collection-level
 * handlers, then unregistered on removal. Replacing Style reassigns it to every current item, so
 * all items keep sharing one style object.
 */
namespace SpriteEditor {
	internal class StandardListViewItemCollection : AdvancedListViewItemCollection<StandardListViewItem> {
		SqStyleReactiveBox style = new SqStyleReactiveBox();
		public SqStyleReactiveBox Style {
			get => this.style;
			set {
				this.style = value;
				foreach (var item in Items) {
					item.Style = this.style;
				}
			}
		}

		/// <summary>
		/// StandardListView subscribes to these to receive drag and selection actions from any
		/// item.
		/// </summary>
		public AdvancedListViewCollectionItemActionDrag ItemActionDrag { get; }
		public AdvancedListViewCollectionItemActionMultiSelection ItemActionSelect { get; }

		public StandardListViewItemCollection() : base() {
			this.ItemActionDrag = new AdvancedListViewCollectionItemActionDrag();
			this.ItemActionSelect = new AdvancedListViewCollectionItemActionMultiSelection();
		}

		/// <summary>
		/// Each item action is registered with the collection action of the same kind;
		/// RemoveItemSettings undoes the same three registrations.
		/// </summary>
		protected override void SetItemSettings(StandardListViewItem item) {
			item.Style = Style;

			ItemActionBase.SetItemAction(item.ActionBase);
			ItemActionDrag.SetItemAction(item.ActionDrag);
			ItemActionSelect.SetItemAction(item.ActionSelect);
		}
		protected override void RemoveItemSettings(StandardListViewItem item) {
			ItemActionBase.RemoveItemAction(item.ActionBase);
			ItemActionDrag.RemoveItemAction(item.ActionDrag);
			ItemActionSelect.RemoveItemAction(item.ActionSelect);
		}
	}
}
