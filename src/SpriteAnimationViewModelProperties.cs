
/*
 * Holds the sprite animation panel's bindable state: focus, play state, labels, button enablement,
 * shortcut text and check marks. The constructor wires focus, player, language, mode,
 * panel-enabled, session and action-availability events to setters, then calls all six setters
 * once. Enabled combines the editor mode, the panel's enabled flag, whether the player shows a
 * sprite, and each action's availability. Checked reflects the add-frame mode and the session's
 * player switch. Each setter replaces its whole value object.
 */
namespace SpriteEditor
{
    internal class SpriteAnimationViewModelProperties
    {
        #region フィールド

        /// <summary>
        /// Public bindings for the view; the private fields after them are the sources the setters
        /// read.
        /// </summary>
        public readonly BindingObject<bool> Focused = new();
        public readonly BindingObject<bool>
            IsPlaying = new();

        public readonly BindingObject<SpriteAnimationPropertyStrings>
            Strings = new();

        public readonly BindingObject<SpriteAnimationPropertyEnabled>
            Enabled = new();

        public readonly BindingObject<SpriteAnimationPropertiesShortcutKeyStrings>
            ShortcutKeyStrings = new();

        public readonly BindingObject<SpriteAnimationPropertyChecked>
            Checked = new();

        private EditorSession session;

        private LanguageProvidingService language;

        private UiStateManager uiStateManager;

        private UiStateManagerEditorActionAvailability
            actAvail;

        private ShortcutKeyManager shortcutKeys;

        #endregion




        #region コンストラクタ

        public SpriteAnimationViewModelProperties(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.uiStateManager =
                services.UiStateManager;

            // Focused is true only while the main window reports the sprite animation panel as
            // focused.
            this.uiStateManager.MainWindow.EvFocusedPanelChanged += setFocused;
            
            this.uiStateManager
                .SpriteAnimationPlayer
                    .EvIsPlayingChanged += setPlaying;

            this.language = services.Language;

            this.language.EvChanged +=
                this.setStrings;

            // Mode and the panel's own enabled flag both feed setEnabled, because editEnabled and
            // the play/pause flag depend on the mode.
            uiStateManager.EvModeChanged +=
                this.setEnabled;
            uiStateManager.SpriteAnimation.EvEnabledChanged +=
                this.setEnabled;
            // Play/pause also needs a displayed sprite, so it refreshes when that changes.
            uiStateManager.SpriteAnimationPlayer.EvDisplayedSpriteChanged +=
                this.setEnabled;
            this.actAvail =
                uiStateManager.EditorActionAvailability;
            // A change in any listed action's availability recomputes the whole Enabled object.
            this.actAvail.Get(Actions.add_sprite)
                .EvChanged += this.setEnabled;
            this.actAvail.Get(Actions.delete_sprites)
                .EvChanged += this.setEnabled;
            this.actAvail.Get(Actions.sprite_animation_player)
                .EvChanged += this.setEnabled;
            this.actAvail.Get(Actions.animation_speed)
                .EvChanged += this.setEnabled;
            this.actAvail.Get(Actions.duplicate_sprites).EvChanged += setEnabled;
            this.actAvail.Get(Actions.cut_sprites    ).EvChanged += setEnabled;
            this.actAvail.Get(Actions.copy_sprites   ).EvChanged += setEnabled;
            this.actAvail.Get(Actions.paste_sprites  ).EvChanged += setEnabled;

            // Mode also feeds setChecked, because AddSprite is checked only in the add-frame mode.
            this.uiStateManager.EvModeChanged +=
                this.setChecked;

            this.session = models.Session;

            // setChecked reruns when the session's sprite-animation editor flag changes, and
            // re-reads PlayerEnabled at the same time.
            this.session.SpriteAnimation.EvEditorEnabledChanged +=
                this.setChecked;

            this.shortcutKeys = services.ShortcutKeyManager;
            this.shortcutKeys.EvChanged +=
                this.setShortcutKeyStrings;

            // Initial pass covering all six bindings, including Focused, so each matches its
            // source at construction.
            setFocused();
            setPlaying();
            setStrings();
            setEnabled();
            setChecked();
            setShortcutKeyStrings();
        }


        #endregion




        #region メソッド

        private void setFocused()
            => Focused.SetValue(
                uiStateManager.MainWindow.FocusedPanel
                    == FocusedPanelType.SpriteAnimation
            );


        private void setPlaying()
        {
            this.IsPlaying.SetValue(
                this.uiStateManager.SpriteAnimationPlayer.IsAnimationPlaying
            );
        }


        /// <summary>
        /// Labels mix panel keys from the language tables with action labels looked up by action
        /// id. Cut, Copy, Paste and Delete use the general action labels, not the sprite-specific
        /// ones.
        /// </summary>
        private void setStrings()
            => this.Strings.SetValue(new()
            {
                AddSprite
                    = language.GetActionString(Actions.add_sprite),
                DeleteSprites
                    = language.GetActionString(Actions.delete_sprites),
                PlayerVisible
                    = language.GetActionString(Actions.sprite_animation_player),
                PlayPause
                    = language.Panels.SpriteAnimationPlayer.Get("play_pause"),
                AnimationSpeed
                    = language.GetActionString(Actions.animation_speed),
                Disable
                    = language.Panels.SpriteAnimation.Get("disable"),
                EditorSettings
                    = language.Panels.SpriteAnimation.Get("editor_settings"),
                LayoutSettings
                    = language.Panels.SpriteAnimation.Get("layout_settings"),
                DuplicateSprites
                    = language.GetActionString(Actions.duplicate_sprites),
                Cut
                    = language.GetActionString(Actions.cut),
                Copy
                    = language.GetActionString(Actions.copy),
                Paste
                    = language.GetActionString(Actions.paste),
                Delete
                    = language.GetActionString(Actions.delete)
            });


        /// <summary>
        /// editEnabled is true only in Normal mode. Play/pause also allows the play-on-canvas mode
        /// but needs a displayed sprite. In SpriteAnimationPlayOnCanvas mode with CurrentIndex 0,
        /// PlayPause is true while EditorSettings, LayoutSettings and Disable are false. With
        /// CurrentIndex -1, PlayPause is false in any mode.
        /// </summary>
        private void setEnabled()
        {
            bool editEnabled
                = uiStateManager.Mode
                    == UiStateEditorModeType.Normal;

            bool playConvasEnabled
                = uiStateManager.Mode
                    == UiStateEditorModeType.SpriteAnimationPlayOnCanvas;

            bool playPauseEnabled =
                (uiStateManager.SpriteAnimationPlayer.CurrentIndex != -1)
                    && (editEnabled
                || playConvasEnabled);

            // Cut, Copy and Paste copy the sprite-specific availability values, and both
            // DeleteSprites and Delete read delete_sprites.
            this.Enabled.SetValue(new()
            {
                List
                    = this.uiStateManager.SpriteAnimation.Enabled,
                AddSprite
                    = actAvail.Get(Actions.add_sprite).Value,
                DeleteSprites
                    = actAvail.Get(Actions.delete_sprites).Value,
                PlayerVisible
                    = actAvail.Get(Actions.sprite_animation_player).Value,
                PlayPause
                    = playPauseEnabled,
                AnimationSpeed
                    = actAvail.Get(Actions.animation_speed).Value,
                EditorSettings
                    = editEnabled,
                LayoutSettings
                    = editEnabled,
                Disable
                    = editEnabled,
                DuplicateSprites
                    = actAvail.Get(Actions.duplicate_sprites).Value,
                Cut
                    = actAvail.Get(Actions.cut_sprites).Value,
                Copy
                    = actAvail.Get(Actions.copy_sprites).Value,
                Paste
                    = actAvail.Get(Actions.paste_sprites).Value,
                Delete
                    = actAvail.Get(Actions.delete_sprites).Value
            });
        }


        /// <summary>
        /// Shortcut text is looked up by action id. Cut, copy, paste and delete use the general
        /// actions, and DeleteSprites and Delete both show the delete key text.
        /// </summary>
        private void setShortcutKeyStrings()
            => this.ShortcutKeyStrings.SetValue(new()
            {
                DeleteSprites
                    = shortcutKeys.GetKeyCodesString(
                        Actions.delete               ),
                DuplicateSprites
                    = shortcutKeys.GetKeyCodesString(
                        Actions.duplicate_sprites    ),
                Cut
                    = shortcutKeys.GetKeyCodesString(
                        Actions.cut                  ),
                Copy
                    = shortcutKeys.GetKeyCodesString(
                        Actions.copy                 ),
                Paste
                    = shortcutKeys.GetKeyCodesString(
                        Actions.paste),
                Delete
                    = shortcutKeys.GetKeyCodesString(
                        Actions.delete)
            });


        /// <summary>
        /// AddSprite is checked while the editor is in add-frame mode, and PlayerVisible follows
        /// the session's player switch.
        /// </summary>
        private void setChecked()
            => this.Checked.SetValue(new()
            {
                AddSprite
                    = uiStateManager.Mode
                        == UiStateEditorModeType.SpriteAnimationAddFrame,
                PlayerVisible
                    = session.SpriteAnimation.PlayerEnabled
            });

        #endregion
    }
}
