/*
 * Gives the generic dialog its theme and localized strings. The title is the localized application
 * name, and labels for all seven buttons are taken from the shared General table. The strings are
 * built once at construction and rebuilt on every language change.
 */
namespace SpriteEditor {

	internal class NormalDialogViewModel {

		public readonly ThemeProvidingService Theme;
        public readonly DialogNormalViewModelProperties Properties;

        public NormalDialogViewModel(ModelProvider models, ServiceProvider services) {
			Theme = services.Theme;

			Properties = new DialogNormalViewModelProperties(models, services);
		}
	}

	internal class DialogNormalViewModelProperties {

        private LanguageProvidingService language;

		public BindingObject<DialogNormalViewModelPropertyStrings> Strings = new BindingObject<DialogNormalViewModelPropertyStrings>();

		public DialogNormalViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            // The first build is done here so the dialog has labels before any language change.
            setStrings();
 		}
		private void setStrings() {
			Strings.SetValue(new DialogNormalViewModelPropertyStrings {
                Title = language.General.Names.Get("application"),
				OKButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),				ApplyButton = language.General.Buttons.Get("apply"),				YesButton = language.General.Buttons.Get("yes"),				NoButton = language.General.Buttons.Get("no"),				SaveButton = language.General.Buttons.Get("save"),				DontSaveButton = language.General.Buttons.Get("dont_save"),			});
		}
	}
}
