/*
 * Feeds the Edit menu three bindable snapshots: localized labels, enabled flags and shortcut-key
 * text for undo, redo, cut, copy, paste, paste_new_layer and delete. A language change, a change
 * in any of the seven action availabilities, or a shortcut change rebuilds the matching snapshot
 * as a whole. The constructor builds all three after subscribing, so the bindings start filled.
 */
namespace SpriteEditor;

internal class MainMenuEditViewModelProperties
{
	#region

	public readonly BindingObject<MainMenuEditPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuEditPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuEditPropertiesShortcutKeyString> ShortcutKeyStrings = new();

	#endregion
	
	#region

	private readonly UiStateManagerEditorActionAvailability actAvail;

	private readonly LanguageProvidingService language;
	private readonly ShortcutKeyManager shortcutKeys;

	public MainMenuEditViewModelProperties(ModelProvider models, ServiceProvider services)
	{
		this.language = services.Language;
		this.language.EvChanged += setStrings;

		this.actAvail = services.UiStateManager.EditorActionAvailability;
		// Every listed action routes to the same setEnabled, so one availability change re-reads
		// all seven flags and publishes them together.
		this.actAvail.Get(Actions.undo).EvChanged += setEnabled;
		this.actAvail.Get(Actions.redo).EvChanged += setEnabled;
		this.actAvail.Get(Actions.cut).EvChanged += setEnabled;
		this.actAvail.Get(Actions.copy).EvChanged += setEnabled;
		this.actAvail.Get(Actions.paste).EvChanged += setEnabled;
		this.actAvail.Get(Actions.paste_new_layer).EvChanged += setEnabled;
		this.actAvail.Get(Actions.delete).EvChanged += setEnabled;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += setShortcutKeyStrings;

		// Seeds all three bindings; without these calls they would stay empty until the first
		// event of each kind.
		this.setStrings();
		this.setEnabled();
		this.setShortcutKeyStrings();
	}

	private void setStrings()
	{
		// The title is read by key from the Edit header menu table, and the item labels come from
		// the per-action strings.
		Strings.SetValue(new()
		{
			Title = language.BindingObject.Value.MainWindow.HeaderMenu.Edit.Get("title"),
			Undo = language.GetActionString(Actions.undo),
			Redo = language.GetActionString(Actions.redo),
			Cut = language.GetActionString(Actions.cut),
			Copy = language.GetActionString(Actions.copy),
			Paste = language.GetActionString(Actions.paste),
			PasteNewLayer = language.GetActionString(Actions.paste_new_layer),
			Delete = language.GetActionString(Actions.delete),
		});
	}

	private void setEnabled() {
		Enabled.SetValue(new() {
			Undo = actAvail.Get(Actions.undo).Value,
			Redo = actAvail.Get(Actions.redo).Value,
			Cut = actAvail.Get(Actions.cut).Value,
			Copy = actAvail.Get(Actions.copy).Value,
			Paste = actAvail.Get(Actions.paste).Value,
			PasteNewLayer = actAvail.Get(Actions.paste_new_layer).Value,
			Delete = actAvail.Get(Actions.delete).Value,
		});
	}

	private void setShortcutKeyStrings()
	{
		ShortcutKeyStrings.SetValue(new()
		{
			Undo = shortcutKeys.GetKeyCodesString(Actions.undo),
			Redo = shortcutKeys.GetKeyCodesString(Actions.redo),
			Cut = shortcutKeys.GetKeyCodesString(Actions.cut),
			Copy = shortcutKeys.GetKeyCodesString(Actions.copy),
			Paste = shortcutKeys.GetKeyCodesString(Actions.paste),
			PasteNewLayer = shortcutKeys.GetKeyCodesString(Actions.paste_new_layer),
			Delete = shortcutKeys.GetKeyCodesString(Actions.delete),
		});
	}

	#endregion
}
