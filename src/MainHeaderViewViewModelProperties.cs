/*
 * Supplies the bindable state of the View menu in the main header: labels, enabled flags, check
 * marks and shortcut texts for horizontal and vertical view flip, grid visibility and grid snap.
 * Enabled flags come from action availability; the flip and grid-visible checks come from the
 * current canvas, and grid snap from the session's canvas edit state. Each record is rebuilt whole
 * by its setter, which the constructor subscribes to the relevant events and calls once.
 */
namespace SpriteEditor;

internal class MainHeaderViewViewModelProperties {
	public readonly BindingObject<MainMenuViewPropertiesString> Strings = new();
	public readonly BindingObject<MainMenuViewPropertiesEnabled> Enabled = new();
	public readonly BindingObject<MainMenuViewPropertiesChecked> Checked = new();
	public readonly BindingObject<MainMenuViewPropertiesShortcutKeyString> ShortcutKeyStrings = new();
	private EditorSession session;
	private LanguageProvidingService language;
	private UiStateManager uiStateManager;
	private UiStateManagerEditorActionAvailability actAvail;
	private ShortcutKeyManager shortcutKeys;
	public MainHeaderViewViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.language = services.Language;
		this.language.EvChanged += this.setStrings;

		this.actAvail = services.UiStateManager.EditorActionAvailability;
		this.actAvail.Get( Actions.flip_view_h ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.flip_view_v ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.grid_visible ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.grid_snap ).EvChanged += this.setEnabled;

		this.uiStateManager = services.UiStateManager;
		// The slot events cover switching to another canvas, the slot emptying and the three
		// per-canvas toggles, so the check marks follow whichever canvas is current.
		this.uiStateManager.CurrentCanvas.Slot.EvChanged += this.setChecked;
		this.uiStateManager.CurrentCanvas.Slot.EvEmptied += this.setChecked;
		this.uiStateManager.CurrentCanvas.Slot.EvViewFlipHChanged += this.setChecked;
		this.uiStateManager.CurrentCanvas.Slot.EvViewFlipVChanged += this.setChecked;
		this.uiStateManager.CurrentCanvas.Slot.EvGridVisibleChanged += this.setChecked;

		this.session = models.Session;
		this.session.CanvasEdit.EvGridSnapChanged += this.setChecked;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += this.setShortcutKeyStrings;

		this.setStrings();
		this.setEnabled();
		this.setChecked();
		this.setShortcutKeyStrings();
	}

	/// <summary>
	/// The title comes from the View menu string table; the four items use the shared action names.
	/// </summary>
	private void setStrings () {
		this.Strings.SetValue( new MainMenuViewPropertiesString() {
			Title = this.language.BindingObject.Value.MainWindow.HeaderMenu.View.Get( "title" ) ,
			FlipH = this.language.GetActionString( Actions.flip_view_h ) ,
			FlipV = this.language.GetActionString( Actions.flip_view_v ) ,
			GridVisible = this.language.GetActionString( Actions.grid_visible ) ,
			GridSnap = this.language.GetActionString( Actions.grid_snap ) ,
		} );
	}

	private void setEnabled () {
		this.Enabled.SetValue( new MainMenuViewPropertiesEnabled() {
			FlipH = this.actAvail.Get( Actions.flip_view_h ).Value ,
			FlipV = this.actAvail.Get( Actions.flip_view_v ).Value ,
			GridVisible = this.actAvail.Get( Actions.grid_visible ).Value ,
			GridSnap = this.actAvail.Get( Actions.grid_snap ).Value ,
		} );
	}

	/// <summary>
	/// With no canvas open the three canvas-based checks are false, while grid snap is a session
	/// setting and keeps its value with or without a canvas. For example, after the slot empties,
	/// FlipH, FlipV and GridVisible turn false and GridSnap stays as it was.
	/// </summary>
	private void setChecked () {
		this.Checked.SetValue( new MainMenuViewPropertiesChecked() {
			FlipH = this.uiStateManager.CurrentCanvas.Canvas != null && this.uiStateManager.CurrentCanvas.Canvas.ViewFlipH ,
			FlipV = this.uiStateManager.CurrentCanvas.Canvas != null && this.uiStateManager.CurrentCanvas.Canvas.ViewFlipV ,
			GridVisible = this.uiStateManager.CurrentCanvas.Canvas != null && this.uiStateManager.CurrentCanvas.Canvas.GridVisible ,
			GridSnap = this.session.CanvasEdit.GridSnap ,
		} );
	}

	private void setShortcutKeyStrings () {
		this.ShortcutKeyStrings.SetValue( new MainMenuViewPropertiesShortcutKeyString() {
			FlipH = this.shortcutKeys.GetKeyCodesString( Actions.flip_view_h ) ,
			FlipV = this.shortcutKeys.GetKeyCodesString( Actions.flip_view_v ) ,
			GridVisible = this.shortcutKeys.GetKeyCodesString( Actions.grid_visible ) ,
			GridSnap = this.shortcutKeys.GetKeyCodesString( Actions.grid_snap ) ,
		} );
	}
}
