/*
 * Feeds the Canvas menu three bindable snapshots: localized labels, enabled flags and shortcut-key
 * text for the canvas size, grid size and animation actions. Each snapshot is rebuilt whole when
 * its source raises EvChanged: the language, any of the five action availabilities, or the
 * shortcut manager. The constructor fills all three once after subscribing, so the bindings hold
 * values before any event arrives.
 */
namespace SpriteEditor;

internal class MainMenuCanvasViewModelProperties
{
	#region

	public readonly BindingObject<MainMenuCanvasPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuCanvasPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuCanvasPropertiesShortcutKeyString> ShortcutKeyStrings = new();

	#endregion
	
	#region

	private readonly UiStateManagerEditorActionAvailability actAvail;

	private readonly LanguageProvidingService language;
	private readonly ShortcutKeyManager shortcutKeys;

	public MainMenuCanvasViewModelProperties(ModelProvider models, ServiceProvider services)
	{
		this.language = services.Language;
		this.language.EvChanged += setStrings;

		this.actAvail = services.UiStateManager.EditorActionAvailability;
		// All five availability subscriptions call the same rebuild, so a change to one action
		// also re-reads the other four.
		this.actAvail.Get(Actions.canvas_size).EvChanged += setEnabled;
		this.actAvail.Get(Actions.grid_size).EvChanged += setEnabled;
		this.actAvail.Get(Actions.enable_frame_animation).EvChanged += setEnabled;
		this.actAvail.Get(Actions.enable_sprite_animation).EvChanged += setEnabled;
		this.actAvail.Get(Actions.disable_animation).EvChanged += setEnabled;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += setShortcutKeyStrings;

		this.setStrings();
		this.setEnabled();
		this.setShortcutKeyStrings();
	}

	private void setStrings()
	{
		// The title is read by key from the Canvas header menu table, while the items use the
		// per-action strings.
		Strings.SetValue(new()
		{
			Title = language.BindingObject.Value.MainWindow.HeaderMenu.Canvas.Get("title"),
			CanvasSize = language.GetActionString(Actions.canvas_size),
			GridSize = language.GetActionString(Actions.grid_size),
			EnableFrameAnimation = language.GetActionString(Actions.enable_frame_animation),
			EnableSpriteAnimation = language.GetActionString(Actions.enable_sprite_animation),
			DisableAnimation = language.GetActionString(Actions.disable_animation),
		});
	}

	private void setEnabled() {
		Enabled.SetValue(new() {
			CanvasSize = actAvail.Get(Actions.canvas_size).Value,
			GridSize = actAvail.Get(Actions.grid_size).Value,
			EnableFrameAnimation = actAvail.Get(Actions.enable_frame_animation).Value,
			EnableSpriteAnimation = actAvail.Get(Actions.enable_sprite_animation).Value,
			DisableAnimation = actAvail.Get(Actions.disable_animation).Value,
		});
	}

	private void setShortcutKeyStrings()
	{
		// Key text comes from the shortcut manager's current bindings, so rebinding a key updates
		// the menu on its next EvChanged.
		ShortcutKeyStrings.SetValue(new()
		{
			CanvasSize = shortcutKeys.GetKeyCodesString(Actions.canvas_size),
			GridSize = shortcutKeys.GetKeyCodesString(Actions.grid_size),
			EnableFrameAnimation = shortcutKeys.GetKeyCodesString(Actions.enable_frame_animation),
			EnableSpriteAnimation = shortcutKeys.GetKeyCodesString(Actions.enable_sprite_animation),
			DisableAnimation = shortcutKeys.GetKeyCodesString(Actions.disable_animation),
		});
	}

	#endregion
}
