/*
 * Builds the About window's localized strings into a bindable object, once at construction and
 * again on every language change.
 */
namespace SpriteEditor {
    internal class ModalWindowAboutViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<ModalWindowAboutPropertiesString> Strings
            = new BindingObject<ModalWindowAboutPropertiesString>();

		public ModalWindowAboutViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            setStrings();
		}
		private void setStrings() {
			// Only the application name is translated; the literal " Version " and
			// Editor.EditorVersion are appended unchanged.
			Strings.SetValue(new ModalWindowAboutPropertiesString {
                Title = language.MainWindow.HeaderMenu.Help.Get("about"),
                Application = language.General.Names.Get("application") + " Version " + Editor.EditorVersion,
                OkButton = language.General.Buttons.Get("ok"),
            });
        }
	}
}
