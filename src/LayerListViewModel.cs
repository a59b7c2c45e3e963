/*
 * Serves the layer list panel: it owns the header status, the row state and the properties object,
 * and turns panel gestures into editor actions or direct edits on the current canvas. New, delete,
 * merge, cut, copy, paste and similar commands go through the shared action provider. Alpha, blend
 * mode, visibility, folder state, selection and moves act on the canvas in the slot. For
 * drag-and-drop, CanMove tells whether dropping at a given row and position would change the list,
 * and MoveLayers moves only when CanMove agrees.
 */
#nullable enable


namespace SpriteEditor
{
	internal class LayerListViewModel
	{
		public const int LAYER_ICON_MAX = 1;

		public readonly ThemeProvidingService Theme;
		public readonly LayerListViewModelProperties Properties;
		public readonly LayerListHeaderStatus HeaderState;
		public readonly LayerListListState ListState;

		private EditorSettings settings;
		private EditorActionProvider editorActions;
		private UiStateManager uiStateManager;
		private ShortcutKeyManager shortcuts;
		private ReadOnlyCanvasSlot current;

		private ICanvas? c { get => current.Canvas; }


		public LayerListViewModel(ModelProvider models, ServiceProvider services)
		{
			settings = models.Settings;
			editorActions = services.EditorActions;
			uiStateManager = services.UiStateManager;
			current = services.UiStateManager.CurrentCanvas.Slot;
			shortcuts = services.ShortcutKeyManager;
			Theme = services.Theme;

			Properties = new LayerListViewModelProperties(models, services);
			HeaderState = new LayerListHeaderStatus(current);
			ListState = new LayerListListState(models, services);
		}


		public void StartOperation() => uiStateManager.LayerList.StartOperation();

		public void EndOperation() => uiStateManager.LayerList.EndOperation();

		public void Focus() => uiStateManager.MainWindow.Focus(FocusedPanelType.LayerList);

		public void Defocus() => uiStateManager.MainWindow.Focus(FocusedPanelType.Main);

		public void ShortcutKeyDown(EditorKeyEventArgs e) => shortcuts.DoShortcut(e.KeyData);

		public void CreateNewLayer() => editorActions.Do(Actions.new_layer);

		public void CreateNewFolder() => editorActions.Do(Actions.new_folder);

		public void DeleteLayers() => editorActions.Do(Actions.delete_layers);

		public void MergeDown() => editorActions.Do(Actions.merge_down);

		/// <summary>
		/// Alpha and blend mode are written through c.Cmd and apply to the current layer only, not
		/// to the checked layers.
		/// </summary>
		public void SetAlpha(float alpha)
		{
			var layer = c!.LayerSelector.CurrentRoot!.CurrentLayer;
			c.Cmd.Layers.SetLayerInfoAlpha(layer, alpha);
			c.Refresh();
		}
		public void SetBlendMode(BlendMode blendMode)
		{
			var layer = c!.LayerSelector.CurrentRoot!.CurrentLayer;
			c.Cmd.Layers.SetLayerInfoBlendMode(layer, blendMode);
			c.Refresh();
		}
		public void SwitchLayerPaperIsTransparentLocked() => editorActions.Do(Actions.lock_transparent);

		public void SwitchLayerClipping() => editorActions.Do(Actions.clipping);

		public void SwitchLayerVisible(int hash)
		{
			c!.Layers.SetLayerInfoVisible(
					hash,
					!c.Layers.GetLayerInfoVisible(hash));
			c.Refresh();
		}
		public void SwitchLayerFolderIsOpen(int hash)
		{
			c!.Layers.SetLayerInfoFolderIsOpen(
					hash,
					!c.Layers.GetLayerInfoFolderIsOpen(hash));
		}

		public void DuplicateLayers() => editorActions.Do(Actions.duplicate_layers);

		public void CutLayers() => editorActions.Do(Actions.cut_layers);

		public void CopyLayers() => editorActions.Do(Actions.copy_layers);

		public void PasteLayers() => editorActions.Do(Actions.paste_layers);

		public void ExclusiveSelect(int hash)
		{
			// The current layer is set before the checked set is cleared.
			c!.LayerSelector.CurrentRoot!.SetCurrentLayer(hash);
			c.LayerSelector.CurrentRoot.ClearCheckedLayers();
		}

		public void SwitchCheck(int hash)
		{
			// A checked layer is unchecked; an unchecked layer is checked unless it is the current
			// layer, so this path never puts the current layer into the checked set.
			if (c!.LayerSelector.CurrentRoot!.CheckedLayers.Contains(hash))
			{
				c.LayerSelector.CurrentRoot.RemoveCheckedLayer(hash);
			}
			else if (c.LayerSelector.CurrentRoot.CurrentLayer != hash)
			{
				c.LayerSelector.CurrentRoot.AddCheckedLayer(hash);
			}
		}

		public void ContiguousCheck(int hash)
		{
			var currentLayer = c!.LayerSelector.CurrentRoot!.CurrentLayer;
			if (hash == -1 || hash == currentLayer) return;

			var hashes = c.Layers.GetLayerHashesShownOnList(c.LayerSelector.CurrentRoot.Hash);

			// Walks the shown rows, flipping inside at the current layer and at the target, and
			// checks the target plus every row between them but not the current layer. For
			// example, with rows A to E and current B, target D checks C and D, and target A
			// checks only A.
			List<int> newChecked = new();
			bool inside = false;
			foreach (var h in hashes)
			{
				if (h == currentLayer)
				{
					inside = !inside;
				}
				else if (h == hash)
				{
					inside = !inside;
					newChecked.Add(h);
				}
				else if (inside)
				{
					newChecked.Add(h);
				}
			}
			c.LayerSelector.CurrentRoot.SetCheckedLayers(newChecked.ToArray());
		}

		public void MoveLayers(int index, LayerListMoveToPosition pos)
		{
			if (CanMove(index, pos))
			{
				var parent = c!.LayerSelector.CurrentRoot!.Hash;
				var items = c.Layers.GetLayerHashesShownOnList(parent);

				// A drop past the last shown row appends after all direct children of the root.
				if (index >= items.Length) // Last
				{
					var size = c.Layers.GetLayerChildrenHashes(parent).Length;
					c.Cmd.Layers.MoveLayers(parent, size);
				}
				else
				{
					var address = c.Layers.GetLayerInfoAddress(items[index]);
					if (pos == LayerListMoveToPosition.Before)
					{
						c.Cmd.Layers.MoveLayers(address.ParentID, address.Index);
					}
					else if (pos == LayerListMoveToPosition.After)
					{
						c.Cmd.Layers.MoveLayers(address.ParentID, address.Index + 1);
					}
					else if (pos == LayerListMoveToPosition.Into)
					{
						// Into makes the target row's layer the parent, at child index 0.
						c.Cmd.Layers.MoveLayers(items[index], 0);
					}
				}

				c.Refresh();
			}
		}
		public bool CanMove(int index, LayerListMoveToPosition pos)
		{
			var canvas = current.Canvas;
			var items = canvas.Layers.GetLayerHashesShownOnList(canvas.LayerSelector.CurrentRoot!.Hash);

			List<int> movLayers = new();
			List<int> newLayers = new();
			List<int> movDepths = new();
			List<int> newDepths = new();


			if (index < items.Length)
			{
				// Moving layers can't be moved into one of themselves.
				if (pos == LayerListMoveToPosition.Into &&
					canvas.LayerSelector.CurrentRoot.IsCurrentOrChecked(items[index]))
				{
					return false;
				}

				// Moving layers can't be moved into their own descendants.
				var forebears = canvas.Layers.GetLayerInfoForebearHashes(items[index]);
				// This runs for every position, so dropping before or after a row inside a moving
				// folder is refused too, not just dropping into it.
				for (int i = 0; i < forebears.Length; i++)
				{
					if (canvas.LayerSelector.CurrentRoot.IsCurrentOrChecked(forebears[i]))
					{
						return false;
					}
				}
			}


			//---------------------
			// Make New Layers
			//---------------------

			int base_depth = (index < items.Length) ? canvas.Layers.GetLayerInfoDepth(items[index]) : 0;

			// Set insertion index.
			switch (pos)
			{
				case LayerListMoveToPosition.Before:
					break;

				case LayerListMoveToPosition.After:
					index += 1;
					break;

				// Into places the moving layers right after the folder row and one level deeper
				// than it.
				case LayerListMoveToPosition.Into:
					index += 1;
					base_depth += 1;
					break;

				default:
					return false;
			}

			// Simulates the list after the move. Staying rows keep their order and depth, while
			// moving rows, together with the contents of any open moving folder, are pulled out.
			// They are spliced back in at the count of staying rows that came before the insertion
			// index.
			int newLayersInsertIndex = 0;

			bool inside = false;
			int insideBaseDepth = -1;

			for (int i = 0; i < items.Length; i++)
			{
				var hash = items[i];
				var depth = canvas.Layers.GetLayerInfoDepth(hash);

				// Leaving the moving folder ends its contents.
				if (insideBaseDepth >= depth)
				{
					inside = false;
					insideBaseDepth = -1;
				}

				if (inside)
				{
					movLayers.Add(hash);
					// Folder contents keep their depth relative to the folder, so a child one
					// level below a moving folder lands at base_depth + 1.
					movDepths.Add(base_depth + (depth - insideBaseDepth));
				}
				else if (canvas.LayerSelector.CurrentRoot.IsCurrentOrChecked(hash))
				{
					movLayers.Add(hash);
					movDepths.Add(base_depth);

					if (canvas.Layers.IsFolder(hash) &&
					canvas.Layers.GetLayerInfoFolderIsOpen(hash))
					{
						// Moving layers inside a folder are always moved together with the folder
						inside = true;
						insideBaseDepth = depth;
					}
				}
				else
				{
					newLayers.Add(hash);
					newDepths.Add(canvas.Layers.GetLayerInfoDepth(hash));

					if (i < index) ++newLayersInsertIndex;
				}
			}

			newLayers.InsertRange(newLayersInsertIndex, movLayers);
			newDepths.InsertRange(newLayersInsertIndex, movDepths);


			//---------------------
			// Check whether the order changes
			//---------------------
			for (int i = 0; i < items.Length; i++)
			{
				// Any change in order or depth means the drop does something. For example, with
				// rows A, B, C and A current, After on C gives B, C, A and returns true, while
				// Before on B rebuilds A, B, C and returns false.
				if (newLayers[i] != items[i]) return true;

				if (newDepths[i] != canvas.Layers.GetLayerInfoDepth(items[i])) return true;
			}

			return false;
		}

		public void ShowDialogRenameLayer()
		{
			uiStateManager.ModalWindow.Show(ModalWindowType.RenameLayer);
		}
	}
}
