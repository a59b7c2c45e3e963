/*
 * Builds the rename-layer window's localized labels into a bindable object, at construction and on
 * every language change. The title and name come from its own table; the buttons come from the
 * General table.
 */
namespace SpriteEditor { 
    internal class SubWindowRenameLayerViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<SubWindowRenameLayerPropertiesString> Strings
            = new BindingObject<SubWindowRenameLayerPropertiesString>();

		public SubWindowRenameLayerViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new SubWindowRenameLayerPropertiesString {
				Title = language.SubWindow.RenameLayer.Get("title"),
				Name = language.SubWindow.RenameLayer.Get("name"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
			});
		}
	}
}
