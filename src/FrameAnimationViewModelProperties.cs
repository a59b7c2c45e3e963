/*
 * Builds the bindable state of the frame animation panel: whether the panel has focus, its
 * localized labels, which of its commands are enabled, their shortcut key texts, and whether the
 * onion skin toggle shows as on. Labels, enabled flags and key texts are each rebuilt as one whole
 * record whenever any of their sources fires, instead of being patched field by field. The
 * constructor subscribes the setters to language, mode, availability, shortcut and session events,
 * then seeds strings, enabled flags, shortcut keys and onion skin state once.
 */
namespace SpriteEditor;

internal class FrameAnimationViewModelProperties {
	public readonly BindingObject<bool> Focused = new();
	public readonly BindingObject<FrameAnimationPropertyStrings> Strings = new();
	public readonly BindingObject<FrameAnimationPropertyEnabled> Enabled = new();
	public readonly BindingObject<FrameAnimationPropertyShortcutKeyStrings> ShortcutKeyStrings = new();
	public readonly BindingObject<bool> OnionSkinSelected = new();
	private EditorSession session;
	private LanguageProvidingService language;
	private UiStateManager uiStateManager;
	/// <summary>
	/// Per-action availability lookup; Get(action) returns an entry with a Value flag and an
	/// EvChanged event, used here both to subscribe and to read.
	/// </summary>
	private UiStateManagerEditorActionAvailability actAvail;
	private ShortcutKeyManager shortcutKeys;
	public FrameAnimationViewModelProperties ( ModelProvider models , ServiceProvider services ) {
		this.uiStateManager = services.UiStateManager;
		// Focused is recomputed on every focused-panel change of the main window, whichever panel
		// gains focus, by comparing against the frame animation panel.
		this.uiStateManager.MainWindow.EvFocusedPanelChanged += this.setFocused;

		this.language = services.Language;
		this.language.EvChanged += this.setStrings;

		// Mode changes matter because the Disable, EditorSettings and LayoutSettings entries
		// depend on Normal mode rather than on an action entry.
		this.uiStateManager.EvModeChanged += this.setEnabled;
		this.uiStateManager.FrameAnimation.EvEnabledChanged += this.setEnabled;
		this.actAvail = services.UiStateManager.EditorActionAvailability;
		// One subscription per action read in setEnabled, so a change in any single action's
		// availability rebuilds the whole Enabled record; an action added to setEnabled needs a
		// matching line here or its flag stays at its old value.
		this.actAvail.Get( Actions.new_frame ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.delete_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.frame_animation_play_pause ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.frame_animation_first ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.frame_animation_last ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.frame_animation_prev ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.frame_animation_next ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.toggle_onionskin_visible ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.duplicate_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.duplicate_linked ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.cut_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.copy_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.paste_frames ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.rename_frame ).EvChanged += this.setEnabled;
		this.actAvail.Get( Actions.animation_speed ).EvChanged += this.setEnabled;

		this.shortcutKeys = services.ShortcutKeyManager;
		this.shortcutKeys.EvChanged += this.setShortcutKeys;

		this.session = models.Session;
		// Keeps the onion skin toggle state in step with the session value, whatever changed it.
		this.session.FrameAnimation.EvOnionSkinVisibleChanged += this.setOnionSkinSelected;

		this.setStrings();
		this.setEnabled();
		this.setShortcutKeys();
		this.setOnionSkinSelected();
	}

	private void setFocused () {
		this.Focused.SetValue( this.uiStateManager.MainWindow.FocusedPanel == FocusedPanelType.FrameAnimation );
	}

	/// <summary>
	/// Reads each label anew from the language service, so a language switch rebuilds all entries.
	/// Command labels use action names, with delete, cut, copy and paste taken from the generic
	/// actions, while Disable, EditorSettings and LayoutSettings come from the panel's own string
	/// table by key.
	/// </summary>
	private void setStrings () {
		this.Strings.SetValue( new FrameAnimationPropertyStrings() {
			NewFrame = this.language.GetActionString( Actions.new_frame ) ,
			DeleteFrames = this.language.GetActionString( Actions.delete ) ,
			PlayPause = this.language.GetActionString( Actions.frame_animation_play_pause ) ,
			First = this.language.GetActionString( Actions.frame_animation_first ) ,
			Last = this.language.GetActionString( Actions.frame_animation_last ) ,
			Prev = this.language.GetActionString( Actions.frame_animation_prev ) ,
			Next = this.language.GetActionString( Actions.frame_animation_next ) ,
			OnionSkin = this.language.GetActionString( Actions.toggle_onionskin_visible ) ,
			DuplicateFrames = this.language.GetActionString( Actions.duplicate_frames ) ,
			DuplicateLinked = this.language.GetActionString( Actions.duplicate_linked ) ,
			CutFrames = this.language.GetActionString( Actions.cut ) ,
			CopyFrames = this.language.GetActionString( Actions.copy ) ,
			PasteFrames = this.language.GetActionString( Actions.paste ) ,
			RenameFrame = this.language.GetActionString( Actions.rename_frame ) ,
			AnimationSpeed = this.language.GetActionString( Actions.animation_speed ) ,
			Disable = this.language.Panels.FrameAnimation.Get( "disable" ) ,
			EditorSettings = this.language.Panels.FrameAnimation.Get( "editor_settings" ) ,
			LayoutSettings = this.language.Panels.FrameAnimation.Get( "layout_settings" ) ,
		} );
	}

	/// <summary>
	/// List follows the panel's own enabled flag, each command flag is the current Value of its
	/// action entry, and the three settings entries are true only in Normal mode. For example, in
	/// SubWindowLayoutSettings mode Disable, EditorSettings and LayoutSettings are all false while
	/// the command flags keep whatever availability reports.
	/// </summary>
	private void setEnabled () {
		var normal = this.uiStateManager.Mode == UiStateEditorModeType.Normal;
		this.Enabled.SetValue( new FrameAnimationPropertyEnabled() {
			List = this.uiStateManager.FrameAnimation.Enabled ,
			NewFrame = this.actAvail.Get( Actions.new_frame ).Value ,
			DeleteFrames = this.actAvail.Get( Actions.delete_frames ).Value ,
			PlayPause = this.actAvail.Get( Actions.frame_animation_play_pause ).Value ,
			First = this.actAvail.Get( Actions.frame_animation_first ).Value ,
			Last = this.actAvail.Get( Actions.frame_animation_last ).Value ,
			Prev = this.actAvail.Get( Actions.frame_animation_prev ).Value ,
			Next = this.actAvail.Get( Actions.frame_animation_next ).Value ,
			OnionSkin = this.actAvail.Get( Actions.toggle_onionskin_visible ).Value ,
			DuplicateFrames = this.actAvail.Get( Actions.duplicate_frames ).Value ,
			DuplicateLinked = this.actAvail.Get( Actions.duplicate_linked ).Value ,
			CutFrames = this.actAvail.Get( Actions.cut_frames ).Value ,
			CopyFrames = this.actAvail.Get( Actions.copy_frames ).Value ,
			PasteFrames = this.actAvail.Get( Actions.paste_frames ).Value ,
			RenameFrame = this.actAvail.Get( Actions.rename_frame ).Value ,
			AnimationSpeed = this.actAvail.Get( Actions.animation_speed ).Value ,
			Disable = normal ,
			EditorSettings = normal ,
			LayoutSettings = normal ,
		} );
	}

	/// <summary>
	/// Rebuilt whenever the shortcut key manager fires, one key text per command; the three
	/// settings entries are not set in this record.
	/// </summary>
	private void setShortcutKeys () {
		this.ShortcutKeyStrings.SetValue( new FrameAnimationPropertyShortcutKeyStrings() {
			NewFrame = this.shortcutKeys.GetKeyCodesString( Actions.new_frame ) ,
			DeleteFrames = this.shortcutKeys.GetKeyCodesString( Actions.delete_frames ) ,
			PlayPause = this.shortcutKeys.GetKeyCodesString( Actions.frame_animation_play_pause ) ,
			First = this.shortcutKeys.GetKeyCodesString( Actions.frame_animation_first ) ,
			Last = this.shortcutKeys.GetKeyCodesString( Actions.frame_animation_last ) ,
			Prev = this.shortcutKeys.GetKeyCodesString( Actions.frame_animation_prev ) ,
			Next = this.shortcutKeys.GetKeyCodesString( Actions.frame_animation_next ) ,
			OnionSkin = this.shortcutKeys.GetKeyCodesString( Actions.toggle_onionskin_visible ) ,
			DuplicateFrames = this.shortcutKeys.GetKeyCodesString( Actions.duplicate_frames ) ,
			DuplicateLinked = this.shortcutKeys.GetKeyCodesString( Actions.duplicate_linked ) ,
			CutFrames = this.shortcutKeys.GetKeyCodesString( Actions.cut_frames ) ,
			CopyFrames = this.shortcutKeys.GetKeyCodesString( Actions.copy_frames ) ,
			PasteFrames = this.shortcutKeys.GetKeyCodesString( Actions.paste_frames ) ,
			RenameFrame = this.shortcutKeys.GetKeyCodesString( Actions.rename_frame ) ,
			AnimationSpeed = this.shortcutKeys.GetKeyCodesString( Actions.animation_speed ) ,
		} );
	}

	/// <summary>
	/// Mirrors the session's onion skin visibility as the toggle's selected state.
	/// </summary>
	private void setOnionSkinSelected () {
		this.OnionSkinSelected.SetValue( this.session.FrameAnimation.OnionSkinVisible );
	}
}
