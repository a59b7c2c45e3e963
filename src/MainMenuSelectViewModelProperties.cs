/*
 * Supplies the bindable state of the Select menu: labels, enabled flags and shortcut texts for
 * flipping, rotating, transforming, selecting all, disabling and inverting the marquee and for
 * shifting the color index, plus the session's recent file list. Each setter rebuilds its whole
 * record from its source and is subscribed to that source's change event; the constructor then
 * calls each once.
 */
namespace SpriteEditor;

internal class MainMenuSelectViewModelProperties {
	public readonly BindingObject<MainMenuSelectPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuSelectPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuSelectPropertiesShortcutKeyString> ShortcutKeyStrings = new();
	public readonly BindingObject<string[]> RecentFiles = new();
	private UiStateManagerEditorActionAvailability actAvail;
	private LanguageProvidingService language;
	private ShortcutKeyManager shortcutKeys;
	private EditorSessionFile recentFiles;
	public MainMenuSelectViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.language = services.Language;
		this.language.EvChanged += this.setStrings;

		this.actAvail = services.UiStateManager.EditorActionAvailability;
		// Each action read in setEnabled has its own subscription, so one availability change
		// rebuilds all ten flags; an action added there needs a line here too.
		this.actAvail.Get( Actions.flip_marquee_h ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.flip_marquee_v ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.rotate_marquee_90 ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.rotate_marquee_180 ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.rotate_marquee_270 ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.transform_marquee ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.select_all_marquee ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.disable_marquee ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.inverse_marquee ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.shift_color_index ).EvChanged += this.setEnabled;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += this.setShortcutKeyStrings;

		this.recentFiles = models.Session.File;
		this.recentFiles.EvRecentFilesChanged += this.setRecentFiles;

		this.setStrings();
		this.setEnabled();
		this.setShortcutKeyStrings();
		this.setRecentFiles();
	}

	/// <summary>
	/// Mixes sources: action names for commands, the Select menu string table for the title, the
	/// rotate submenu and its three angle entries, and the canvas edit panel table for the modify
	/// selection and modify image labels.
	/// </summary>
	private void setStrings () {
		this.Strings.SetValue( new MainMenuSelectPropertiesString() {
			Title = this.language.BindingObject.Value.MainWindow.HeaderMenu.Select.Get( "title" ) ,
			FlipH = this.language.GetActionString( Actions.flip_marquee_h ) ,
			FlipV = this.language.GetActionString( Actions.flip_marquee_v ) ,
			Rotate = this.language.MainWindow.HeaderMenu.Select.Get( "rotate_marquee" ) ,
			Rotate90 = this.language.MainWindow.HeaderMenu.Select.Get( "rotate_marquee_90" ) ,
			Rotate180 = this.language.MainWindow.HeaderMenu.Select.Get( "rotate_marquee_180" ) ,
			Rotate270 = this.language.MainWindow.HeaderMenu.Select.Get( "rotate_marquee_270" ) ,
			Transform = this.language.GetActionString( Actions.transform_marquee ) ,
			ModifySelection = this.language.Panels.CanvasEdit.Get( "modify_selection" ) ,
			SelectAll = this.language.GetActionString( Actions.select_all_marquee ) ,
			DisableMarquee = this.language.GetActionString( Actions.disable_marquee ) ,
			InverseMarquee = this.language.GetActionString( Actions.inverse_marquee ) ,
			ModifyImage = this.language.Panels.CanvasEdit.Get( "modify_image" ) ,
			ShiftColorIndex = this.language.GetActionString( Actions.shift_color_index ) ,
		} );
	}

	/// <summary>
	/// Rotate, ModifySelection and ModifyImage are labels only and are not set here; each flag is
	/// its action entry's current Value.
	/// </summary>
	private void setEnabled () {
		this.Enabled.SetValue( new MainMenuSelectPropertiesEnabled() {
			FlipH = this.actAvail.Get( Actions.flip_marquee_h ).Value ,
			FlipV = this.actAvail.Get( Actions.flip_marquee_v ).Value ,
			Rotate90 = this.actAvail.Get( Actions.rotate_marquee_90 ).Value ,
			Rotate180 = this.actAvail.Get( Actions.rotate_marquee_180 ).Value ,
			Rotate270 = this.actAvail.Get( Actions.rotate_marquee_270 ).Value ,
			Transform = this.actAvail.Get( Actions.transform_marquee ).Value ,
			SelectAll = this.actAvail.Get( Actions.select_all_marquee ).Value ,
			DisableMarquee = this.actAvail.Get( Actions.disable_marquee ).Value ,
			InverseMarquee = this.actAvail.Get( Actions.inverse_marquee ).Value ,
			ShiftColorIndex = this.actAvail.Get( Actions.shift_color_index ).Value ,
		} );
	}

	/// <summary>
	/// Shortcut texts cover the same ten actions as the enabled flags and are rebuilt whenever the
	/// shortcut key manager fires.
	/// </summary>
	private void setShortcutKeyStrings () {
		this.ShortcutKeyStrings.SetValue( new MainMenuSelectPropertiesShortcutKeyString() {
			FlipH = this.shortcutKeys.GetKeyCodesString( Actions.flip_marquee_h ) ,
			FlipV = this.shortcutKeys.GetKeyCodesString( Actions.flip_marquee_v ) ,
			Rotate90 = this.shortcutKeys.GetKeyCodesString( Actions.rotate_marquee_90 ) ,
			Rotate180 = this.shortcutKeys.GetKeyCodesString( Actions.rotate_marquee_180 ) ,
			Rotate270 = this.shortcutKeys.GetKeyCodesString( Actions.rotate_marquee_270 ) ,
			Transform = this.shortcutKeys.GetKeyCodesString( Actions.transform_marquee ) ,
			SelectAll = this.shortcutKeys.GetKeyCodesString( Actions.select_all_marquee ) ,
			DisableMarquee = this.shortcutKeys.GetKeyCodesString( Actions.disable_marquee ) ,
			InverseMarquee = this.shortcutKeys.GetKeyCodesString( Actions.inverse_marquee ) ,
			ShiftColorIndex = this.shortcutKeys.GetKeyCodesString( Actions.shift_color_index ) ,
		} );
	}

	/// <summary>
	/// Stores the array the session returns, refreshed on each recent file change.
	/// </summary>
	private void setRecentFiles () {
		this.RecentFiles.SetValue( this.recentFiles.GetRecentFiles() );
	}
}
