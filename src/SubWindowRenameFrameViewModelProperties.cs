/*
 * Builds the rename-frame window's localized labels into a bindable object, at construction and on
 * every language change. The title and name come from its own table; the buttons come from the
 * General table.
 */
namespace SpriteEditor { 
    internal class SubWindowRenameFrameViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<SubWindowRenameFramePropertiesString> Strings
            = new BindingObject<SubWindowRenameFramePropertiesString>();

		public SubWindowRenameFrameViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new SubWindowRenameFramePropertiesString {
				Title = language.SubWindow.RenameFrame.Get("title"),
				Name = language.SubWindow.RenameFrame.Get("name"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
			});
		}
	}
}
