
/*
 * Keeps the animation player panel's bindings for play state, zoom labels, zoom enablement and
 * check state. Each setter builds a full value and passes it to SetValue. All four setters run
 * once in the constructor, and the first three rerun on the player, language and availability
 * events wired to them. The zoom buttons are enabled only while the player's CurrentIndex is not
 * -1.
 */
namespace SpriteEditor
{
    internal class SpriteAnimationPlayerViewModelProperties
    {
        #region フィールド

        public readonly BindingObject<bool>
            IsPlaying = new();

        public readonly BindingObject<SpriteAnimationPlayerPropertyStrings>
            Strings = new();

        public readonly BindingObject<SpriteAnimationPlayerPropertyEnabled>
            Enabled = new();

        public readonly BindingObject<SpriteAnimationPlayerPropertyChecked>
            Checked = new();

        private LanguageProvidingService language;

        private UiStateManager uiStateManager;

        private UiStateManagerEditorActionAvailability
            actAvail;

        #endregion




        #region コンストラクタ

        public SpriteAnimationPlayerViewModelProperties(
            ModelProvider models,
            ServiceProvider services
        )
        {
            this.uiStateManager =
                services.UiStateManager;

            this.uiStateManager
                .SpriteAnimationPlayer.EvIsPlayingChanged +=
                    this.setPlaying
                ;

            this.language = services.Language;

            this.language.EvChanged +=
                this.setStrings;

            this.uiStateManager
                .SpriteAnimationPlayer.EvDisplayedSpriteChanged +=
                    this.setEnabled;

            this.actAvail
                = services.UiStateManager.EditorActionAvailability;
            // setEnabled reads only the player's CurrentIndex; this subscription makes it
            // recompute whenever the animation_speed availability changes.
            this.actAvail.Get(Actions.animation_speed).EvChanged +=
                this.setEnabled;

            setPlaying();
            setStrings();
            setEnabled();
            setChecked();
        }

        #endregion




        #region メソッド

        /// <summary>
        /// Mirrors IsAnimationPlaying; the constructor also calls it so the binding starts with the
        /// right value.
        /// </summary>
        private void setPlaying()
        {
            this.IsPlaying.SetValue(
                this.uiStateManager.SpriteAnimationPlayer.IsAnimationPlaying
            );
        }


        private void setStrings()
            => this.Strings.SetValue(new()
            {
                ZoomIn
                    = language.Panels.SpriteAnimationPlayer.Get("zoom_in"),
                ZoomOut
                    = language.Panels.SpriteAnimationPlayer.Get("zoom_out")
            });


        /// <summary>
        /// -1 means no displayed sprite. CurrentIndex 0 enables both zoom buttons, and -1 disables
        /// both.
        /// </summary>
        private void setEnabled()
        {
            bool enabled = ( uiStateManager.SpriteAnimationPlayer.CurrentIndex != -1 );

            this.Enabled.SetValue(new()
            {
                ZoomIn = enabled,
                ZoomOut = enabled
            });
        }


        /// <summary>
        /// Sets Checked to the default value of its type.
        /// </summary>
        private void setChecked()
            => this.Checked.SetValue(default);

        #endregion
    }
}
