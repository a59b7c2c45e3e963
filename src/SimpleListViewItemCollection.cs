/*
 * Typed item collection for the simple list. Each added item gets the collection's shared style,
 * and its base and select actions are registered with collection-level handlers, then unregistered
 * on removal. Replacing Style reassigns it to every current item, so all items keep sharing one
 * style object.
 */
namespace SpriteEditor {
	internal class SimpleListViewItemCollection : AdvancedListViewItemCollection<SimpleListViewItem> {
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
		/// Listeners such as SimpleListView subscribe here to hear about selection on any item.
		/// </summary>
		public AdvancedListViewCollectionItemActionMultiSelection ItemActionSelect { get; }

		public SimpleListViewItemCollection() : base() {
			this.ItemActionSelect = new AdvancedListViewCollectionItemActionMultiSelection();
		}

		protected override void SetItemSettings(SimpleListViewItem item) {
			item.Style = Style;

			ItemActionBase.SetItemAction(item.ActionBase);
			ItemActionSelect.SetItemAction(item.ActionSelect);
		}
		protected override void RemoveItemSettings(SimpleListViewItem item) {
			ItemActionBase.RemoveItemAction(item.ActionBase);
			ItemActionSelect.RemoveItemAction(item.ActionSelect);
		}
	}
}
