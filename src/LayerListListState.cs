/*
 * Supplies layer list rows for the current root of the slot's canvas and tells listeners how much
 * has changed. Changes to the tree rebuild the whole list through EvListUpdated, because the set
 * and order of shown rows can change: inserting, moving or removing layers, opening or closing a
 * folder, or changing the root or canvas. A change to one layer's name, alpha, blend mode,
 * visibility, clipping or lock re-sends only that row. Current and checked layer changes re-send
 * every shown row, because the Selected and Checked flags of several rows can flip at once.
 */
#nullable enable

namespace SpriteEditor
{
	internal class LayerListListState
	{
		private LanguageProvidingService language;
		private ReadOnlyCanvasSlot current;
		private ICanvas? c { get => current.Canvas; }

		public event Action<LayerListItemInformation[]> EvListUpdated =
			(LayerListItemInformation[] a) => { };
		public event Action<LayerListItemInformation> EvItemUpdated =
			(LayerListItemInformation a) => { };

		public LayerListListState(ModelProvider models, ServiceProvider services)
		{
			language = services.Language;
			current = services.UiStateManager.CurrentCanvas.Slot;

			current.EvChanged += updateList;
			current.EvEmptied += updateList;
			current.EvLayerInserted += (int x, LayerAddress y) => { updateList(); };
			current.EvLayerMoved += (int x, LayerAddress y) => { updateList(); };
			current.EvLayerRemoved += (int x, LayerAddress y) => { updateList(); };
			current.EvFolderIsOpenChanged += (int x, bool y) => { updateList(); };
			current.EvCurrentRootChanged += updateList;
			current.EvCurrentLayerInCurrentRootChanged += updateItems;
			current.EvCheckedLayersInCurrentRootChanged += updateItems;
			current.EvLayerNameChanged += (hash, v) => { updateItem(hash); };
			current.EvLayerAlphaChanged += (hash, v) => { updateItem(hash); };
			current.EvLayerBlendModeChanged += (hash, v) => { updateItem(hash); };
			current.EvLayerVisibleChanged += (hash, v) => { updateItem(hash); };
			current.EvLayerIsClippingChanged += (hash, v) => { updateItem(hash); };
			current.EvPaperIsTransparentLockedChanged += (hash, v) => { updateItem(hash); };
			updateList();
		}

		private void updateList()
		{
			if (c == null || c.LayerSelector.CurrentRoot == null)
			{
				EvListUpdated(Array.Empty<LayerListItemInformation>());
				return;
			}
			// Rows are built only for the hashes GetLayerHashesShownOnList returns for the current
			// root, in the order it returns them.
			int[] layers = c.Layers.GetLayerHashesShownOnList(c.LayerSelector.CurrentRoot.Hash);
			List<LayerListItemInformation> items = new();
			foreach (var hash in layers)
			{
				items.Add(generateItemInfo(hash));
			}
			EvListUpdated(items.ToArray());
		}

		private void updateItems()
		{
			var layers = c.Layers.GetLayerHashesShownOnList(c.LayerSelector.CurrentRoot!.Hash);
			foreach (var hash in layers)
			{
				updateItem(hash);
			}
		}

		private void updateItem(int hash)
		{
			if (c != null)
				EvItemUpdated(generateItemInfo(hash));
		}

		private LayerListItemInformation generateItemInfo(int hash)
		{
			if (c == null)
			{
				return new();
			}

			LayerListItemInformation info;
			info.Hash = hash;
			info.Type = c.Layers.GetLayerInfoLayerType(hash);
			info.Depth = c.Layers.GetLayerInfoDepth(hash);
			info.LayerName = c.Layers.GetLayerInfoName(hash);
			info.Visible = c.Layers.GetLayerInfoVisible(hash);
			info.Alpha = c.Layers.GetLayerInfoAlpha(hash);
			// The blend mode is stored as display text from the language service, and this class
			// does not listen for language changes, so rows keep their text until they are
			// rebuilt.
			info.BlendMode = language.GetBlendModeString(c.Layers.GetLayerInfoBlendMode(hash));
			info.Clipping = c.Layers.GetLayerInfoIsClipping(hash);
			info.FolderIsOpen = c.Layers.GetLayerInfoFolderIsOpen(hash);
			info.PaperIsTransparentLocked = c.Layers.GetLayerInfoPaperIsTransparentLocked(hash);

			// Selected and Checked are read from the current root at build time, which is why
			// current and checked layer events re-send every row.
			info.Selected = (c.LayerSelector.CurrentRoot!.CurrentLayer == hash);
			info.Checked = c.LayerSelector.CurrentRoot!.CheckedLayers.Contains(hash);

			info.IconId = 0;

			return info;
		}
	}
}
