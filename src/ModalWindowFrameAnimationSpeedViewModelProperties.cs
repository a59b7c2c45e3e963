/*
 * Builds the animation speed window's localized labels into a bindable object, at construction and
 * again on every language change. Title and FPS label come from the window's own table; the button
 * labels come from the shared General table.
 */
namespace SpriteEditor {
    internal class ModalWindowFrameAnimationSpeedViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<ModalWindowFrameAnimationSpeedPropertiesString> Strings
            = new BindingObject<ModalWindowFrameAnimationSpeedPropertiesString>();

		public ModalWindowFrameAnimationSpeedViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new ModalWindowFrameAnimationSpeedPropertiesString {
				Title = language.SubWindow.FrameAnimationSpeed.Get("title"),
				Fps = language.SubWindow.FrameAnimationSpeed.Get("fps"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
			});
		}
	}
}
