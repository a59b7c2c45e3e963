/*
 * Builds the bindable state for the palette panel: focus, enabled flags for the viewer, the editor
 * and each color command, and those commands' labels and shortcut text. The setters are local
 * functions of the constructor, and each one rebuilds a struct and pushes it through its
 * BindingObject. The inner block only wires sources to setters, and the four calls after it seed
 * every value; C# allows local functions to be subscribed and called before they are declared.
 */
namespace SpriteEditor
{
	internal class PaletteViewModelProperties
	{
		UiStateManager uiStateManager;
		UiStateManagerEditorActionAvailability actAvail;
		LanguageProvidingService language;
		ShortcutKeyManager shortcutKeys;

		public readonly BindingObject<bool> Focused = new BindingObject<bool>();
		public readonly BindingObject<PaletteViewModelPropertiesEnabled> Enabled = new BindingObject<PaletteViewModelPropertiesEnabled>();
		public readonly BindingObject<PaletteViewModelPropertiesString> Strings = new BindingObject<PaletteViewModelPropertiesString>();
		public readonly BindingObject<PaletteViewModelPropertiesShortcutKeyString> ShortcutKeyStrings = new BindingObject<PaletteViewModelPropertiesShortcutKeyString>();

		public PaletteViewModelProperties(ModelProvider models, ServiceProvider services)
		{
			{
				uiStateManager = services.UiStateManager;

				// Focused is true only while the palette is the focused panel.
				uiStateManager.MainWindow.EvFocusedPanelChanged += setFocused;

				// Enabled, editable and every action availability change rebuild the whole enabled struct.
				uiStateManager.Palette.EvEnabledChanged += setEnabled;
				uiStateManager.Palette.EvEditableChanged += setEnabled;

				actAvail = services.UiStateManager.EditorActionAvailability;
				actAvail.Get(Actions.select_color_up).EvChanged += setEnabled;
				actAvail.Get(Actions.select_color_left).EvChanged += setEnabled;
				actAvail.Get(Actions.select_color_down).EvChanged += setEnabled;
				actAvail.Get(Actions.select_color_right).EvChanged += setEnabled;
				actAvail.Get(Actions.duplicate_colors).EvChanged += setEnabled;
				actAvail.Get(Actions.cut_colors).EvChanged += setEnabled;
				actAvail.Get(Actions.copy_colors).EvChanged += setEnabled;
				actAvail.Get(Actions.paste_colors).EvChanged += setEnabled;
				actAvail.Get(Actions.delete_colors).EvChanged += setEnabled;

				language = services.Language;
				shortcutKeys = services.ShortcutKeyManager;

				// A language change refreshes only the labels, and a shortcut change refreshes
				// only the shortcut text.
				language.EvChanged += setStrings;
				shortcutKeys.EvChanged += setShortcutKeyStrings;
			}

			setFocused();
			setEnabled();
			setStrings();
			setShortcutKeyStrings();


			void setFocused()
			{
				Focused.SetValue(uiStateManager.MainWindow.FocusedPanel == FocusedPanelType.Palette);
			}

			void setEnabled()
			{
				// Every field is assigned before the local struct is handed on, as definite
				// assignment requires.
				PaletteViewModelPropertiesEnabled enabled;

				// Viewer follows the panel's enabled flag and Editor its editable flag, while each
				// command reads its own action availability.
				enabled.Viewer = uiStateManager.Palette.Enabled;
				enabled.Editor = uiStateManager.Palette.Editable;
				enabled.SelectColorUp = actAvail.Get(Actions.select_color_up).Value;
				enabled.SelectColorLeft = actAvail.Get(Actions.select_color_left).Value;
				enabled.SelectColorDown = actAvail.Get(Actions.select_color_down).Value;
				enabled.SelectColorRight = actAvail.Get(Actions.select_color_right).Value;
				enabled.DuplicateColors = actAvail.Get(Actions.duplicate_colors).Value;
				enabled.CutColors = actAvail.Get(Actions.cut_colors).Value;
				enabled.CopyColors = actAvail.Get(Actions.copy_colors).Value;
				enabled.PasteColors = actAvail.Get(Actions.paste_colors).Value;
				enabled.DeleteColors = actAvail.Get(Actions.delete_colors).Value;

				Enabled.SetValue(enabled);
			}

			void setStrings()
			{
				PaletteViewModelPropertiesString strings;

				strings.SelectColorUp = language.GetActionString(Actions.select_color_up);
				strings.SelectColorLeft = language.GetActionString(Actions.select_color_left);
				strings.SelectColorDown = language.GetActionString(Actions.select_color_down);
				strings.SelectColorRight = language.GetActionString(Actions.select_color_right);
				strings.DuplicateColors = language.GetActionString(Actions.duplicate_colors);
				// The cut, copy, paste and delete labels come from the general actions, not from
				// the color-specific actions that decide whether those commands are enabled.
				strings.CutColors = language.GetActionString(Actions.cut);
				strings.CopyColors = language.GetActionString(Actions.copy);
				strings.PasteColors = language.GetActionString(Actions.paste);
				strings.DeleteColors = language.GetActionString(Actions.delete);

				Strings.SetValue(strings);
			}

			void setShortcutKeyStrings()
			{
				PaletteViewModelPropertiesShortcutKeyString shortcutKeyStrings;

				shortcutKeyStrings.SelectColorUp = shortcutKeys.GetKeyCodesString(Actions.select_color_up);
				shortcutKeyStrings.SelectColorLeft = shortcutKeys.GetKeyCodesString(Actions.select_color_left);
				shortcutKeyStrings.SelectColorDown = shortcutKeys.GetKeyCodesString(Actions.select_color_down);
				shortcutKeyStrings.SelectColorRight = shortcutKeys.GetKeyCodesString(Actions.select_color_right);
				shortcutKeyStrings.DuplicateColors = shortcutKeys.GetKeyCodesString(Actions.duplicate_colors);
				// The shortcut text for cut, copy, paste and delete likewise shows the keys of the
				// general actions.
				shortcutKeyStrings.CutColors = shortcutKeys.GetKeyCodesString(Actions.cut);
				shortcutKeyStrings.CopyColors = shortcutKeys.GetKeyCodesString(Actions.copy);
				shortcutKeyStrings.PasteColors = shortcutKeys.GetKeyCodesString(Actions.paste);
				shortcutKeyStrings.DeleteColors = shortcutKeys.GetKeyCodesString(Actions.delete);

				ShortcutKeyStrings.SetValue(shortcutKeyStrings);
			}
		}
	}
}
