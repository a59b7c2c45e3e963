/*
 * Serves the palette panel by turning its gestures into palette edits on the current canvas and
 * into UI state changes. A marquee selection runs as start, update, then end or cancel. Start
 * creates a PaletteViewModelSelectionData holding the base mask, each update rebuilds the mask
 * with the dragged range and sends it as a marquee command, and cancel deletes the newest undo
 * entry. Floating follows the same pattern with PaletteViewModelFloatingData, whose id goes with
 * every location update in one drag. Choosing the marquee-select tool drops an enabled marquee,
 * and a floated-up marquee switches the tool to marquee-float.
 */
#nullable enable

namespace SpriteEditor
{
	internal class PaletteViewModel
	{
		public readonly PaletteViewModelProperties Properties;
		public readonly PaletteListInformation ListInformation;
		public readonly ThemeProvidingService Theme;

		PaletteViewModelSelectionData? selectionData;
		PaletteViewModelFloatingData? floatingData;

		private EditorSettings settings;
		private UiStateManager uiStateManager;
		private ReadOnlyCanvasSlot current;
		private EditorActionProvider editorActions;
		private ShortcutKeyManager shortcuts;

		/// <summary>
		/// マーキーのShift選択（複数行における矩形選択）の起点を保存する
		/// </summary>
		private int lastSelectedIndex = -1;


		public PaletteViewModel(ModelProvider models, ServiceProvider services)
		{
			settings = models.Settings;
			uiStateManager = services.UiStateManager;
			current = services.UiStateManager.CurrentCanvas.Slot;
			editorActions = services.EditorActions;
			shortcuts = services.ShortcutKeyManager;

			Properties = new PaletteViewModelProperties(models, services);
			ListInformation = new PaletteListInformation(models, services);
			Theme = services.Theme;

			uiStateManager.Palette.EvCurrentToolChanged += onCurrentToolChanged;
			current.EvPaletteMarqueeFloatedUp += onPaletteMarqueeFloatedUp;
		}

		public void StartOperation() => uiStateManager.Palette.StartOperation();
		public void EndOperation() => uiStateManager.Palette.EndOperation();

		public void Focus() => uiStateManager.MainWindow.Focus(FocusedPanelType.Palette);
		public void Defocus() => uiStateManager.MainWindow.Focus(FocusedPanelType.Main);

		public void SendColumnCount(int count) => uiStateManager.Palette.SetColumnCount(count);
		public void SendInfoToStatusBar(int index, NztkColor color) => uiStateManager.MainWindowFooter.Set_PaletteItem(index, color);
		public void ClearStatusBar() => uiStateManager.MainWindowFooter.Clear();

		public void ShortcutKeyDown(EditorKeyEventArgs e) => shortcuts.DoShortcut(e.KeyData);

		public void SetCurrentTool(UiStatePaletteToolType tool) => uiStateManager.Palette.SetCurrentTool(tool);

		/// <summary>
		/// Color indices are narrowed to byte, so callers are expected to pass values from 0 to
		/// 255.
		/// </summary>
		public void SetMainColorIndex(int index) => current.Canvas!.Palette.MainColorIndex = (byte)index;
		public void SetSubColorIndex(int index) => current.Canvas!.Palette.SubColorIndex = (byte)index;

		public void RearrangePalette(byte[] map) => current.Canvas!.Cmd.Palette.Rearrange(map);

		public void DisableMarquee()
		{
			lastSelectedIndex = -1;
			current.Canvas!.Cmd.Palette.DisableMarquee();
		}
		public void SelectColorUp() => editorActions.Do(Actions.select_color_up);
		public void SelectColorLeft() => editorActions.Do(Actions.select_color_left);
		public void SelectColorDown() => editorActions.Do(Actions.select_color_down);
		public void SelectColorRight() => editorActions.Do(Actions.select_color_right);
		public void DuplicateColors() => editorActions.Do(Actions.duplicate_colors);
		public void CutColors() => editorActions.Do(Actions.cut_colors);
		public void CopyColors() => editorActions.Do(Actions.copy_colors);
		public void PasteColors() => editorActions.Do(Actions.paste_colors);
		public void DeleteColors() => editorActions.Do(Actions.delete_colors);

		public void ShowEditorSettings() => uiStateManager.ModalWindow.ShowEditorSettings(EditorSettingsPageType.Palette);
		public void ShowLayoutSettings() => uiStateManager.SubWindow.ShowLayoutSettings(EditorPanelType.Palette);

		public void ExclusiveSelection(int index)
		{
			// A one-element mask copied at index marks only that slot, so the marquee covers a
			// single color.
			var data = new PaletteViewModelSelectionData(new bool[] { true }, index);
			current.Canvas!.Cmd.Palette.SetMarquee(data.Mask, data.Index, data.Id);
		}

		public void ExclusiveSelectionStart(int index, int length)
		{
			lastSelectedIndex = index;

			// An empty base mask makes the marquee cover only the dragged range.
			selectionData = new PaletteViewModelSelectionData(Array.Empty<bool>(), 0);
			selectionData.Set(index, length);
			current.Canvas!.Cmd.Palette.SetMarquee(selectionData.Mask, selectionData.Index, selectionData.Id);
		}

		public void AdditionalSelectionStart(int index, int length)
		{
			lastSelectedIndex = index;

			// Copies the current selection of all 256 slots as the base, so the dragged range is
			// added to it; for example, with 3 and 4 selected, a start at 10 with length 2 marks
			// 3, 4, 10 and 11.
			bool[] current_selected_mask = new bool[256];
			for (int i = 0; i < 256; i++)
			{
				current_selected_mask[i] = current.Canvas!.Palette.IsIndexSelected(i);
			}
			selectionData = new PaletteViewModelSelectionData(current_selected_mask, 0);
			selectionData.Set(index, length);
			current.Canvas!.Cmd.Palette.SetMarquee(selectionData.Mask, selectionData.Index, selectionData.Id);
		}

		public void SelectionUpdate(int index, int length)
		{
			if (selectionData != null)
			{
				// Set starts again from the base mask each time, so shrinking the drag unmarks
				// slots the drag added earlier but never slots that were selected before it began.
				selectionData.Set(index, length);
				current.Canvas!.Cmd.Palette.SetMarquee(selectionData.Mask, selectionData.Index, selectionData.Id);
			}
		}

		public void SelectionEnd()
		{
			// Ending keeps the last marquee command and only drops the drag state, so later
			// updates are ignored until the next start.
			selectionData = null;
		}

		public void SelectionCancel()
		{
			if (selectionData != null)
			{
				// Cancel acts only while a drag is active, removing the newest undo entry and then
				// the drag state.
				current.Canvas!.Cmd.DeleteNewestUndoEntry(true);
				selectionData = null;
			}
		}

		public void FloatingStart()
		{
			floatingData = new PaletteViewModelFloatingData();
		}

		public void FloatingUpdate(int location)
		{
			if (floatingData != null)
			{
				// All location updates in one drag carry the same id.
				current.Canvas!.Cmd.Palette.SetFloatingMarqueeLocation(location, floatingData.Id);
			}
		}

		public void FloatingEnd()
		{
			if (floatingData != null)
			{
				floatingData = null;
				current.Canvas!.Refresh();
			}
		}

		public void FloatingCancel()
		{
			if (floatingData != null)
			{
				current.Canvas!.Cmd.DeleteNewestUndoEntry(true);
				floatingData = null;
			}
		}


		private void onCurrentToolChanged()
		{
			// A marquee is cleared only when the tool becomes marquee-select while a marquee is
			// enabled; the null check covers a slot with no canvas.
			if (current.Canvas != null &&
				current.Canvas.Palette.Marquee.Enabled &&
				uiStateManager.Palette.CurrentTool == UiStatePaletteToolType.MarqueeSelect)
			{
				DisableMarquee();
			}
		}

		private void onPaletteMarqueeFloatedUp()
		{
			uiStateManager.Palette.SetCurrentTool(UiStatePaletteToolType.MarqueeFloat);
		}
	}
}
