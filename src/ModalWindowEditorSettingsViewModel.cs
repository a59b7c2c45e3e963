/*
 * Backs the editor settings window with a snapshot-and-restore scheme. The constructor copies the
 * current value of every edited setting into the Original properties. Each Set method writes
 * straight into the live settings, so a change takes effect while the window is still open, and
 * Cancel writes the snapshot back. Ok has nothing to commit for that reason. ModalWindowViewModel
 * builds a new instance for each opening, so the snapshot matches the settings at the moment the
 * window opens.
 */
using System.Drawing;

namespace SpriteEditor {
    internal class ModalWindowEditorSettingsViewModel {

		public readonly ThemeProvidingService Theme;
        public readonly SubWindowEditorSettingsViewModelProperties Properties;

		private EditorSession session;
		private EditorSettings settings;
		private UiStateManager uiStateManager;
		/// <summary>
		/// Snapshot filled only by setOriginalData and read back by Cancel; a setting added to the
		/// window needs a property here, a line in setOriginalData, a line in Cancel and a setter,
		/// or Cancel will not revert it.
		/// </summary>
		public string OriginalTheme { get; private set; }
		public string OriginalRightClickInDrawingTools { get; private set; }
		public bool OriginalScrollBarsConnected { get; private set; } 
        public int OriginalUndoLimit { get; private set; }
		public float OriginalGridLargeOpacity { get; private set; }
		public GridSmallVisibilityMode OriginalGridSmallVisibilityMode { get; private set; }
		public bool OriginalMatchBackgroundToGrid { get; private set; }
		public bool OriginalIsZoomIgnored { get; private set; }
		public bool OriginalAutoSwitchOnGridVisibility { get; private set; }
		public int OriginalBackgroundPatternSize { get; private set; }
		public ColorPickerType OriginalColorPickerType { get; private set; }
		public bool OriginalColorPickerReverseLayout { get; private set; }
		public Size OriginalPaletteChipSize { get; private set; }
		public float OriginalOnionskinOpacity { get; private set; }
		public SpriteThumbnailSizeType OriginalThumbnailSizeType { get; private set;}


		public ModalWindowEditorSettingsViewModel(ModelProvider models, ServiceProvider services) {
			session = models.Session;
			settings = models.Settings;

			uiStateManager = services.UiStateManager;

			Theme = services.Theme;

			// Localized labels for the window, kept apart from the setting values.
			Properties = new SubWindowEditorSettingsViewModelProperties(models, services);

			// Must run in the constructor, before any setter can change the live settings, or the
			// snapshot would hold edited values.
			setOriginalData();
        }

		private void setOriginalData() {
			OriginalTheme = settings.Main.Theme;
			OriginalRightClickInDrawingTools = settings.CanvasEdit.RightClickInDrawingTools;
			OriginalScrollBarsConnected = settings.CanvasEdit.ScrollBarsConnected;
			OriginalUndoLimit = settings.CanvasEdit.UndoLimit;
			OriginalGridLargeOpacity = settings.CanvasEdit.GridLargeOpacity;
			OriginalGridSmallVisibilityMode = settings.CanvasEdit.GridSmallVisibilityMode;
			OriginalMatchBackgroundToGrid = settings.CanvasEdit.MatchBackgroundToGrid;
			OriginalIsZoomIgnored = settings.CanvasEdit.IsZoomIgnored;
			OriginalAutoSwitchOnGridVisibility = settings.CanvasEdit.AutoSwitchOnGridVisibility;
			OriginalBackgroundPatternSize = settings.CanvasEdit.BackgroundPatternSize;
			OriginalColorPickerType = settings.ColorPicker.Type;
			OriginalColorPickerReverseLayout = settings.ColorPicker.ReverseLayout;
			OriginalPaletteChipSize = settings.Palette.ChipSize;
			OriginalOnionskinOpacity = settings.FrameAnimation.OnionSkinOpacity;
			// The settings store the thumbnail size in a different form; GetThumbnailSize maps it
			// to SpriteThumbnailSizeType here, and the reverse call in Cancel and SetThumbnailSize
			// maps it back.
			OriginalThumbnailSizeType = uiStateManager.SpriteAnimation.GetThumbnailSize(settings.SpriteAnimation.ThumbnailSize);
        }


		/// <summary>
		/// Nothing to do: the setters have already written the chosen values into the live
		/// settings.
		/// </summary>
		public void Ok() {
			// nop
        }
		/// <summary>
		/// Restores every snapshotted value, including ones the user never touched, so changes made
		/// through the Set methods are undone.
		/// </summary>
		public void Cancel() {
			settings.Main.Theme = OriginalTheme;
			settings.CanvasEdit.RightClickInDrawingTools = OriginalRightClickInDrawingTools;
			settings.CanvasEdit.ScrollBarsConnected = OriginalScrollBarsConnected;
            settings.CanvasEdit.UndoLimit = OriginalUndoLimit;
            settings.CanvasEdit.GridLargeOpacity = OriginalGridLargeOpacity;
			settings.CanvasEdit.GridSmallVisibilityMode = OriginalGridSmallVisibilityMode;
			settings.CanvasEdit.MatchBackgroundToGrid = OriginalMatchBackgroundToGrid;
			settings.CanvasEdit.IsZoomIgnored = OriginalIsZoomIgnored;
			settings.CanvasEdit.AutoSwitchOnGridVisibility = OriginalAutoSwitchOnGridVisibility;
			settings.CanvasEdit.BackgroundPatternSize = OriginalBackgroundPatternSize;
			settings.ColorPicker.Type = OriginalColorPickerType;
			settings.ColorPicker.ReverseLayout = OriginalColorPickerReverseLayout;
			settings.Palette.ChipSize = OriginalPaletteChipSize;
			settings.FrameAnimation.OnionSkinOpacity = OriginalOnionskinOpacity;
			settings.SpriteAnimation.ThumbnailSize = uiStateManager.SpriteAnimation.GetThumbnailSize(OriginalThumbnailSizeType);
		}

        /// <summary>
        /// Each setter applies its value as given, with no range check here; for example
        /// SetUndoLimit(0) stores 0.
        /// </summary>
        public void SetTheme(string themeId) {
			settings.Main.Theme = themeId;
		}
		public void SetRightClickInDrawingTools(string right_click_in_drawing_tools) {
			settings.CanvasEdit.RightClickInDrawingTools = right_click_in_drawing_tools;
        }
		public void SetScrollBarsConnected(bool connected) {
			settings.CanvasEdit.ScrollBarsConnected = connected;
        }
		public void SetUndoLimit(int undoLimit) {
			settings.CanvasEdit.UndoLimit = undoLimit;
		}
		public void SetGridLargeOpacity(float gridOpacity) {
            settings.CanvasEdit.GridLargeOpacity = gridOpacity;
        }
        public void SetGridSmallVisibilityMode(GridSmallVisibilityMode mode) {
            settings.CanvasEdit.GridSmallVisibilityMode = mode;
        }
		public void SetMatchBackgroundToGrid(bool matchBackgroundToGrid) {
			settings.CanvasEdit.MatchBackgroundToGrid = matchBackgroundToGrid;
        }
		public void SetBackgroundPatternSize(int backgroundPatternSize) {
			settings.CanvasEdit.BackgroundPatternSize = backgroundPatternSize;
		}
        public void SetIsZoomIgnored(bool value) {
            settings.CanvasEdit.IsZoomIgnored = value;
        }
		public void SetAutoSwitchOnGridVisibility(bool value) {
            settings.CanvasEdit.AutoSwitchOnGridVisibility = value;
        }
		public void SetColorPickerType(ColorPickerType type) {
			settings.ColorPicker.Type = type;
        }
		public void SetColorPickerReverseLayout(bool reverseLayout) {
			settings.ColorPicker.ReverseLayout = reverseLayout;
        }
        public void SetPaletteChipSize(Size chipSize) {
			 settings.Palette.ChipSize = chipSize;
        }
		public void SetOnionSkinOpacity(float opacity) {
			settings.FrameAnimation.OnionSkinOpacity = opacity;
        }
		/// <summary>
		/// Converted from the enum back to the settings' stored form.
		/// </summary>
		public void SetThumbnailSize(SpriteThumbnailSizeType type) {
			settings.SpriteAnimation.ThumbnailSize = uiStateManager.SpriteAnimation.GetThumbnailSize(type);
        }
	}
}
