/*
 * Supplies the bindable state of the Options menu: labels for editor settings, layout settings and
 * preview, their enabled flags from the editor mode, and the preview check mark from the layout
 * structure. The constructor subscribes each setter to its event and calls each once.
 */
namespace SpriteEditor;

internal class MainMenuOptionsViewModelProperties {
	public readonly BindingObject<MainMenuOptionsPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuOptionsPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuOptionsPropertiesChecked> Checked = new();
	private EditorSettings settings;
	private LanguageProvidingService language;
	private UiStateManager uiStateManager;
	public MainMenuOptionsViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.language = services.Language;
		this.language.EvChanged += this.setStrings;

		this.uiStateManager = services.UiStateManager;
		this.uiStateManager.EvModeChanged += this.setEnabled;

		this.settings = models.Settings;

		this.uiStateManager.Layout.EvStructureUpdated += this.setChecked;

		this.setStrings();
		this.setEnabled();
		this.setChecked();
	}

	private void setStrings () {
		this.Strings.SetValue( new MainMenuOptionsPropertiesString() {
			Title = this.language.MainWindow.HeaderMenu.Options.Get( "title" ) ,
			EditorSettings = this.language.MainWindow.HeaderMenu.Options.Get( "editor_settings" ) ,
			LayoutSettings = this.language.MainWindow.HeaderMenu.Options.Get( "layout_settings" ) ,
			Preview = this.language.MainWindow.HeaderMenu.Options.Get( "preview" ) ,
		} );
	}

	/// <summary>
	/// The settings entries need Normal mode, while Preview is blocked only in layout settings
	/// mode; in any mode other than Normal and SubWindowLayoutSettings, Preview stays enabled but
	/// both settings entries are disabled.
	/// </summary>
	private void setEnabled () {
		var normal = this.uiStateManager.Mode == UiStateEditorModeType.Normal;
		var layout = this.uiStateManager.Mode == UiStateEditorModeType.SubWindowLayoutSettings;
		this.Enabled.SetValue( new MainMenuOptionsPropertiesEnabled() {
			EditorSettings = normal ,
			LayoutSettings = normal ,
			Preview = !layout , // layout設定中は不可
		} );
	}

	/// <summary>
	/// Rechecked on every layout structure update, reading preview visibility from the structure
	/// data.
	/// </summary>
	private void setChecked () {
		this.Checked.SetValue( new MainMenuOptionsPropertiesChecked() {
			Preview = this.uiStateManager.Layout.StructureData.IsPreviewVisible() ,
		} );
	}
}
