/*
 * Builds every label of the editor settings window into one bindable object: title and buttons,
 * page names, then one label per setting. All of them except the buttons come from the
 * EditorSettings table. The whole object is rebuilt on every language change, so labels refresh
 * while the window is open.
 */
namespace SpriteEditor {
    internal class SubWindowEditorSettingsViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<SubWindowEditorSettingsPropertiesString> Strings
            = new BindingObject<SubWindowEditorSettingsPropertiesString>();

		public SubWindowEditorSettingsViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            // The handler stays attached to the language service for as long as that service keeps
            // the delegate.
            language.EvChanged += setStrings;

            // The first build is done here so Strings has values before any language change.
            setStrings();
		}
		private void setStrings() {
			// Property names and keys do not always match in spelling, such as ScrollBar with
			// "scrollbar" and GridLOpacity with "grid_l_opacity", so rename one without assuming
			// the other; keys must match the language table exactly.
			Strings.SetValue(new SubWindowEditorSettingsPropertiesString {
				Title = language.SubWindow.EditorSettings.Get("title"),
				OkButton = language.General.Buttons.Get("ok"),
				ApplyButton = language.General.Buttons.Get("apply"),
				CancelButton = language.General.Buttons.Get("cancel"),


				General = language.SubWindow.EditorSettings.Get("general"),
				CanvasControls = language.SubWindow.EditorSettings.Get("canvas_controls"),
				CanvasView = language.SubWindow.EditorSettings.Get("canvas_view"),
				ColorPicker = language.SubWindow.EditorSettings.Get("color_picker"),
				Palette = language.SubWindow.EditorSettings.Get("palette"),
				FrameAnimation = language.SubWindow.EditorSettings.Get("frame_animation"),
				SpriteAnimation = language.SubWindow.EditorSettings.Get("sprite_animation"),



				Language = language.SubWindow.EditorSettings.Get("language"),
				Theme = language.SubWindow.EditorSettings.Get("theme"),
				ThemeLight = language.SubWindow.EditorSettings.Get("theme_light"),
				ThemeDark = language.SubWindow.EditorSettings.Get("theme_dark"),
				RightClick = language.SubWindow.EditorSettings.Get("right_click"),
				RightClickInDrawingTools = language.SubWindow.EditorSettings.Get("right_click_in_drawing_tools"),
				PaintWithTransparentColor = language.SubWindow.EditorSettings.Get("paint_with_transparent_color"),
				PickColor = language.SubWindow.EditorSettings.Get("pick_color"),
				ScrollBar = language.SubWindow.EditorSettings.Get("scrollbar"),
				ScrollBarsConnected = language.SubWindow.EditorSettings.Get("scrollbars_connected"),
				Undo = language.SubWindow.EditorSettings.Get("undo"),
				UndoLimit = language.SubWindow.EditorSettings.Get("undo_limit"),
				GridLarge = language.SubWindow.EditorSettings.Get("grid_large"),
				GridLOpacity = language.SubWindow.EditorSettings.Get("grid_l_opacity"),
				GridSmall = language.SubWindow.EditorSettings.Get("grid_small"),
				GridSVisibilityHidden = language.SubWindow.EditorSettings.Get("grid_s_visibility_hidden"),
				GridSVisibilityShown0 = language.SubWindow.EditorSettings.Get("grid_s_visibility_shown_0"),
				GridSVisibilityShown1 = language.SubWindow.EditorSettings.Get("grid_s_visibility_shown_1"),
				GridSVisibilityShown2 = language.SubWindow.EditorSettings.Get("grid_s_visibility_shown_2"),
				Background = language.SubWindow.EditorSettings.Get("background"),
				BackgroundPattern = language.SubWindow.EditorSettings.Get("background_pattern"),
				FixedSize = language.SubWindow.EditorSettings.Get("fixed_size"),
				MatchGridSize = language.SubWindow.EditorSettings.Get("match_grid_size"),
				AutoSwitch = language.SubWindow.EditorSettings.Get("auto_switch"),
				Size = language.SubWindow.EditorSettings.Get("size"),
				IgnoreZoom = language.SubWindow.EditorSettings.Get("ignore_zoom"),
				ColorPickerType = language.SubWindow.EditorSettings.Get("color_picker_type"),
				ColorWheel = language.SubWindow.EditorSettings.Get("color_wheel"),
				RgbSliders = language.SubWindow.EditorSettings.Get("rgb_sliders"),
				ColorPickerReverseLayout = language.SubWindow.EditorSettings.Get("color_picker_reverse_layout"),
				PaletteChipSize = language.SubWindow.EditorSettings.Get("palette_chip_size"),
				OnionSkinOpacity = language.SubWindow.EditorSettings.Get("onionskin_opacity"),
				ThumbnailSize = language.SubWindow.EditorSettings.Get("thumbnail_size"),
				Small = language.SubWindow.EditorSettings.Get("small"),
				Medium = language.SubWindow.EditorSettings.Get("medium"),
				Large = language.SubWindow.EditorSettings.Get("large"),
			});
		}
	}
}
