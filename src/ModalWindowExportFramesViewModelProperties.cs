/*
 * Builds the export-frames window's localized labels into a bindable object, at construction and
 * again on every language change. The scale label is read from the ExportImage table, so both
 * export windows show the same text.
 */
namespace SpriteEditor {
    internal class ModalWindowExportFramesViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<ModalWindowExportFramesPropertiesString> Strings
            = new BindingObject<ModalWindowExportFramesPropertiesString>();

		public ModalWindowExportFramesViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            // The first build is done here so Strings has values before any language change
            // happens.
            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new ModalWindowExportFramesPropertiesString {
				Title = language.SubWindow.ExportFrames.Get("title"),
				FolderPath = language.SubWindow.ExportFrames.Get("folder_path"),
				FileName = language.SubWindow.ExportFrames.Get("file_name"),
				ZeroPadding = language.SubWindow.ExportFrames.Get("zero_padding"),
				Scale = language.SubWindow.ExportImage.Get("scale"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
			});
		}
	}
}
