/*
 * Supplies the bindable state of the Help menu: labels for the title, manual and about entries,
 * the About entry's enabled flag and the manual's shortcut text. Strings, enabled flag and
 * shortcut text follow language, mode and shortcut changes, and the constructor seeds all four
 * records once.
 */
namespace SpriteEditor;

internal class MainMenuHelpViewModelProperties {
	public readonly BindingObject<MainMenuHelpPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuHelpPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuHelpPropertiesShortcutKeyStrings> ShortcutKeyStrings = new();
	public readonly BindingObject<MainMenuHelpPropertiesChecked> Checked = new();
	private LanguageProvidingService lang;
	private ShortcutKeyManager shortcutKeys;
	private UiStateManager uiStateManager;
	public MainMenuHelpViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.lang = services.Language;
		this.lang.EvChanged += this.setStrings;
		this.uiStateManager = services.UiStateManager;
		this.uiStateManager.EvModeChanged += this.setEnabled;
		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += this.setShortcutKeyStrings;
		this.setStrings();
		this.setEnabled();
		this.setShortcutKeyStrings();
		this.setChecked();
	}

	private void setStrings () {
		this.Strings.SetValue( new MainMenuHelpPropertiesString() {
			Title = this.lang.MainWindow.HeaderMenu.Help.Get( "title" ) ,
			Manual = this.lang.GetActionString( Actions.open_manual ) ,
			About = this.lang.MainWindow.HeaderMenu.Help.Get( "about" ) ,
		} );
	}

	/// <summary>
	/// About is enabled only in Normal mode; the manual entry is not set in this record.
	/// </summary>
	private void setEnabled () {
		var normal = this.uiStateManager.Mode == UiStateEditorModeType.Normal;
		this.Enabled.SetValue( new MainMenuHelpPropertiesEnabled() {
			About = normal ,
		} );
	}

	private void setShortcutKeyStrings () {
		this.ShortcutKeyStrings.SetValue( new MainMenuHelpPropertiesShortcutKeyStrings() {
			Manual = this.shortcutKeys.GetKeyCodesString( Actions.open_manual ) ,
		} );
	}

	/// <summary>
	/// Checked is set once to an empty record and has no event subscription, so it does not change
	/// after construction.
	/// </summary>
	private void setChecked () {
		this.Checked.SetValue( new MainMenuHelpPropertiesChecked() { } );
	}
}
