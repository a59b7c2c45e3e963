/*
 * Builds the new-canvas window's localized labels into a bindable object, at construction and
 * again on every language change. Title, section names, width and height come from the NewCanvas
 * table; the OK and Cancel labels come from the shared General buttons table.
 */
namespace SpriteEditor { 
    internal class ModalWindowNewCanvasViewModelProperties {
        private LanguageProvidingService language;

		public readonly BindingObject<ModalWindowNewCanvasPropertiesString> Strings
            = new BindingObject<ModalWindowNewCanvasPropertiesString>();

		public ModalWindowNewCanvasViewModelProperties(ModelProvider models, ServiceProvider services) {
			language = services.Language;
            language.EvChanged += setStrings;

            setStrings();
		}
		private void setStrings() {
			Strings.SetValue(new ModalWindowNewCanvasPropertiesString {
				Title = language.SubWindow.NewCanvas.Get("title"),
				OkButton = language.General.Buttons.Get("ok"),
				CancelButton = language.General.Buttons.Get("cancel"),
				Canvas = language.SubWindow.NewCanvas.Get("canvas"),
				Grid = language.SubWindow.NewCanvas.Get("grid"),
				Width = language.SubWindow.NewCanvas.Get("width"),
				Height = language.SubWindow.NewCanvas.Get("height"),
			});
		}
	}
}
