/*
 * Builds the bindable state for the layer list's controls: whether the panel has focus, which
 * controls and commands are enabled, and each command's localized label and shortcut-key text.
 * Each value is a struct rebuilt from scratch by one setter and pushed through its BindingObject,
 * so any single source change replaces the entire struct. The constructor subscribes each setter
 * to its sources and then calls all four once, so the bound values are filled before any event
 * fires.
 */
#nullable enable

namespace SpriteEditor
{
	internal class LayerListViewModelProperties
	{
		private UiStateManager uiStateManager;
		private UiStateManagerEditorActionAvailability actAvail;

		private LanguageProvidingService language;
		private ShortcutKeyManager shortcutKeys;


		public readonly BindingObject<bool> Focused = new BindingObject<bool>();
		public readonly BindingObject<LayerListPropertiesString> Strings = new BindingObject<LayerListPropertiesString>();
		public readonly BindingObject<LayerListPropertiesEnabled> Enabled = new BindingObject<LayerListPropertiesEnabled>();
		public readonly BindingObject<LayerListPropertiesShortcutKeyString> ShortcutKeyStrings = new BindingObject<LayerListPropertiesShortcutKeyString>();

		public LayerListViewModelProperties(ModelProvider models, ServiceProvider services)
		{
			uiStateManager = services.UiStateManager;
			// Focused is recomputed on every focus change and is true only while the layer list is
			// the focused panel.
			uiStateManager.MainWindow.EvFocusedPanelChanged += setFocused;

			language = services.Language;
			language.EvChanged += setStrings;

			// The panel's enabled flags and each command's availability all trigger the same full
			// rebuild of the enabled struct.
			uiStateManager.LayerList.EvEnabledChanged += setEnabled;
			uiStateManager.LayerList.EvAlphaEnabledChanged += setEnabled;
			uiStateManager.LayerList.EvBlendModeEnabledChanged += setEnabled;

			actAvail = services.UiStateManager.EditorActionAvailability;
			actAvail.Get(Actions.new_layer).EvChanged += setEnabled;
			actAvail.Get(Actions.new_folder).EvChanged += setEnabled;
			actAvail.Get(Actions.delete_layers).EvChanged += setEnabled;
			actAvail.Get(Actions.merge_down).EvChanged += setEnabled;
			actAvail.Get(Actions.lock_transparent).EvChanged += setEnabled;
			actAvail.Get(Actions.clipping).EvChanged += setEnabled;
			actAvail.Get(Actions.duplicate_layers).EvChanged += setEnabled;
			actAvail.Get(Actions.rename_layer).EvChanged += setEnabled;
			actAvail.Get(Actions.cut_layers).EvChanged += setEnabled;
			actAvail.Get(Actions.copy_layers).EvChanged += setEnabled;
			actAvail.Get(Actions.paste_layers).EvChanged += setEnabled;

			shortcutKeys = services.ShortcutKeyManager;
			shortcutKeys.EvChanged += setShortcutKeyStrings;

			// The seeding order does not matter, because each setter reads only its own sources.
			setFocused();
			setStrings();
			setEnabled();
			setShortcutKeyStrings();
		}

		private void setFocused()
		{
			Focused.SetValue(uiStateManager.MainWindow.FocusedPanel == FocusedPanelType.LayerList);
		}

		/// <summary>
		/// Takes the list, alpha and blend mode flags from the layer list UI state and each command
		/// flag from its action availability entry; every field must be assigned before the local
		/// struct can be passed on.
		/// </summary>
		private void setEnabled()
		{
			LayerListPropertiesEnabled enabled;

			enabled.List = uiStateManager.LayerList.Enabled;
			enabled.Alpha = uiStateManager.LayerList.AlphaEnabled;
			enabled.BlendMode = uiStateManager.LayerList.BlendModeEnabled;
			enabled.NewLayer = actAvail.Get(Actions.new_layer).Value;
			enabled.NewFolder = actAvail.Get(Actions.new_folder).Value;
			enabled.MergeDown = actAvail.Get(Actions.merge_down).Value;
			enabled.LockTransparent = actAvail.Get(Actions.lock_transparent).Value;
			enabled.Clipping = actAvail.Get(Actions.clipping).Value;
			enabled.DuplicateLayers = actAvail.Get(Actions.duplicate_layers).Value;
			enabled.RenameLayer = actAvail.Get(Actions.rename_layer).Value;
			enabled.CutLayers = actAvail.Get(Actions.cut_layers).Value;
			enabled.CopyLayers = actAvail.Get(Actions.copy_layers).Value;
			enabled.PasteLayers = actAvail.Get(Actions.paste_layers).Value;
			enabled.DeleteLayers = actAvail.Get(Actions.delete_layers).Value;

			Enabled.SetValue(enabled);
		}

		private void setStrings()
		{
			LayerListPropertiesString strings;

			// The blend mode names arrive as one collection from the language service, for the
			// blend mode choices.
			strings.BlendModes = language.GetBlendModeStrings();

			strings.NewLayer = language.GetActionString(Actions.new_layer);
			strings.NewFolder = language.GetActionString(Actions.new_folder);
			strings.MergeDown = language.GetActionString(Actions.merge_down);
			strings.LockTransparent = language.GetActionString(Actions.lock_transparent);
			strings.Clipping = language.GetActionString(Actions.clipping);
			strings.DuplicateLayers = language.GetActionString(Actions.duplicate_layers);
			strings.RenameLayer = language.GetActionString(Actions.rename_layer);
			// The cut, copy, paste and delete labels use the general actions, not the
			// layer-specific ones whose availability drives the enabled flags.
			strings.CutLayers = language.GetActionString(Actions.cut);
			strings.CopyLayers = language.GetActionString(Actions.copy);
			strings.PasteLayers = language.GetActionString(Actions.paste);
			strings.DeleteLayers = language.GetActionString(Actions.delete);

			Strings.SetValue(strings);
		}

		private void setShortcutKeyStrings()
		{
			LayerListPropertiesShortcutKeyString shortcutKeyStrings;

			// Shortcut text is looked up per action; like the labels, cut, copy, paste and delete
			// show the keys of the general actions.
			shortcutKeyStrings.NewLayer = shortcutKeys.GetKeyCodesString(Actions.new_layer);
			shortcutKeyStrings.NewFolder = shortcutKeys.GetKeyCodesString(Actions.new_folder);
			shortcutKeyStrings.MergeDown = shortcutKeys.GetKeyCodesString(Actions.merge_down);
			shortcutKeyStrings.LockTransparent = shortcutKeys.GetKeyCodesString(Actions.lock_transparent);
			shortcutKeyStrings.Clipping = shortcutKeys.GetKeyCodesString(Actions.clipping);
			shortcutKeyStrings.DuplicateLayers = shortcutKeys.GetKeyCodesString(Actions.duplicate_layers);
			shortcutKeyStrings.RenameLayer = shortcutKeys.GetKeyCodesString(Actions.rename_layer);
			shortcutKeyStrings.CutLayers = shortcutKeys.GetKeyCodesString(Actions.cut);
			shortcutKeyStrings.CopyLayers = shortcutKeys.GetKeyCodesString(Actions.copy);
			shortcutKeyStrings.PasteLayers = shortcutKeys.GetKeyCodesString(Actions.paste);
			shortcutKeyStrings.DeleteLayers = shortcutKeys.GetKeyCodesString(Actions.delete);

			ShortcutKeyStrings.SetValue(shortcutKeyStrings);
		}
	}
}
