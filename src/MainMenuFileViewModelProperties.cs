/*
 * Supplies the bindable state of the File menu: labels, enabled flags, shortcut texts and the
 * recent files list. Enabled flags mostly mirror action availability, while the Open Recent entry
 * is derived from the editor mode and whether the session's recent file list is empty. Every
 * setter rebuilds its whole record; the constructor subscribes them to language, mode,
 * availability, shortcut and recent file events and then calls each once.
 */
namespace SpriteEditor;

internal class MainMenuFileViewModelProperties {
	public readonly BindingObject<MainMenuFilePropertiesString> Strings = new();
	public readonly BindingObject<MainMenuFilePropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuFilePropertiesShortcutKeyString> ShortcutKeyStrings = new();
	public readonly BindingObject<string[]> RecentFiles = new();
	private UiStateManager uiStateManager;
	private UiStateManagerEditorActionAvailability actAvail;
	private LanguageProvidingService language;
	private ShortcutKeyManager shortcutKeys;
	private EditorSessionFile recentFiles;
	public MainMenuFileViewModelProperties( ModelProvider models , ServiceProvider services ) {
		this.language = services.Language;
		this.language.EvChanged += this.setStrings;

		this.uiStateManager = services.UiStateManager;
		// Mode changes matter only for OpenRecent, which has no action entry of its own.
		this.uiStateManager.EvModeChanged += this.setEnabled;
		this.actAvail = services.UiStateManager.EditorActionAvailability;
		this.actAvail.Get( Actions.new_canvas ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.new_canvas_from_clipboard ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.open_canvas ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.save_canvas ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.save_as_canvas ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.export_image ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.export_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.quit ).EvChanged += this.setEnabled;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += this.setShortcutKeyStrings;

		this.recentFiles = models.Session.File;
		// A recent file change updates both the Open Recent enabled flag and the list itself,
		// through two separate subscriptions.
		this.recentFiles.EvRecentFilesChanged += this.setEnabled;
		this.recentFiles.EvRecentFilesChanged += this.setRecentFiles;

		this.setStrings();
		this.setEnabled();
		this.setShortcutKeyStrings();
		this.setRecentFiles();
	}

	/// <summary>
	/// Open Recent is a label from the File menu's string table, not an action name, and it gets no
	/// entry in setShortcutKeyStrings.
	/// </summary>
	private void setStrings () {
		this.Strings.SetValue( new MainMenuFilePropertiesString() {
			Title = this.language.BindingObject.Value.MainWindow.HeaderMenu.File.Get( "title" ) ,
			New = this.language.GetActionString( Actions.new_canvas ) ,
			NewFromClipboard = this.language.GetActionString( Actions.new_canvas_from_clipboard ) ,
			Open = this.language.GetActionString( Actions.open_canvas ) ,
			OpenRecent = this.language.MainWindow.HeaderMenu.File.Get( "open_recent" ) ,
			Save = this.language.GetActionString( Actions.save_canvas ) ,
			SaveAs = this.language.GetActionString( Actions.save_as_canvas ) ,
			ExportImage = this.language.GetActionString( Actions.export_image ) ,
			ExportFrames = this.language.GetActionString( Actions.export_frames ) ,
			Quit = this.language.GetActionString( Actions.quit ) ,
		} );
	}

	/// <summary>
	/// OpenRecent is true only in Normal mode with at least one recent file: in Normal mode with an
	/// empty list it is false, and with files listed in any other mode it is false too. All other
	/// flags are the action entries' current values.
	/// </summary>
	private void setEnabled () {
		var normal = this.uiStateManager.Mode == UiStateEditorModeType.Normal;
		this.Enabled.SetValue( new MainMenuFilePropertiesEnabled() {
			New = this.actAvail.Get( Actions.new_canvas ).Value ,
			NewFromClipboard = this.actAvail.Get( Actions.new_canvas_from_clipboard ).Value ,
			Open = this.actAvail.Get( Actions.open_canvas ).Value ,
			OpenRecent = normal && !this.recentFiles.RecentFilesIsEmpty ,
			Save = this.actAvail.Get( Actions.save_canvas ).Value ,
			SaveAs = this.actAvail.Get( Actions.save_as_canvas ).Value ,
			ExportImage = this.actAvail.Get( Actions.export_image ).Value ,
			ExportFrames = this.actAvail.Get( Actions.export_frames ).Value ,
			Quit = this.actAvail.Get( Actions.quit ).Value ,
		} );
	}

	private void setShortcutKeyStrings () {
		this.ShortcutKeyStrings.SetValue( new MainMenuFilePropertiesShortcutKeyString() {
			New = this.shortcutKeys.GetKeyCodesString( Actions.new_canvas ) ,
			NewFromClipboard = this.shortcutKeys.GetKeyCodesString( Actions.new_canvas_from_clipboard ) ,
			Open = this.shortcutKeys.GetKeyCodesString( Actions.open_canvas ) ,
			Save = this.shortcutKeys.GetKeyCodesString( Actions.save_canvas ) ,
			SaveAs = this.shortcutKeys.GetKeyCodesString( Actions.save_as_canvas ) ,
			ExportImage = this.shortcutKeys.GetKeyCodesString( Actions.export_image ) ,
			ExportFrames = this.shortcutKeys.GetKeyCodesString( Actions.export_frames ) ,
			Quit = this.shortcutKeys.GetKeyCodesString( Actions.quit ) ,
		} );
	}

	/// <summary>
	/// Re-reads the session's recent files on each change and stores the returned array.
	/// </summary>
	private void setRecentFiles () {
		this.RecentFiles.SetValue( this.recentFiles.GetRecentFiles() );
	}
}
