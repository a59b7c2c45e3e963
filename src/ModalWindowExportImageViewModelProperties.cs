/*
 * Builds the export-image window's localized labels into a bindable object, at construction and
 * again on every language change, with the buttons taken from the shared General table.
 */
namespace SpriteEditor {
    internal class ModalWindowExportImageViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<ModalWindowExportImagePropertiesString> Strings
            = new BindingObject<ModalWindowExportImagePropertiesString>();

		public ModalWindowExportImageViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            // The first build is done here so the window has labels before any language change.
            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new ModalWindowExportImagePropertiesString {
				Title = language.SubWindow.ExportImage.Get("title"),
				FolderPath = language.SubWindow.ExportImage.Get("folder_path"),
				FileName = language.SubWindow.ExportImage.Get("file_name"),
				Scale = language.SubWindow.ExportImage.Get("scale"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
			});
		}
	}
}
