/*
 * Holds the dialog services the view hands in, labels the save and open dialogs with localized
 * file-format names, and passes each service on to the dialog state in UiStateManager. Each setter
 * stores the service, labels it, then registers it, so a dialog is already labeled when
 * UiStateManager first gets it. A language change re-runs all four labeling steps, and the null
 * checks skip any dialog not yet handed in. The error and normal dialog steps stop after their
 * null check and set no text.
 */
using SpriteEditor;

namespace SpriteEditor {
    class DialogViewModel  {

		private UiStateManager uiStateManager;
		private LanguageProvidingService language;

		/// <summary>
		/// Nullable because the view supplies these after construction through the Set methods.
		/// </summary>
		private IErrorDialogService? errorDialog;
		private INormalDialogService? normalDialog;
		private ISaveDialogService? saveDialog;
		private IOpenDialogService? openDialog;

		public DialogViewModel(ModelProvider models, ServiceProvider services) {
			uiStateManager = services.UiStateManager;
			language = services.Language;
			// From here on, every language change relabels whichever dialogs have been set by
			// then.
			language.EvChanged += setLanguage;

			
		}
        public void SetErrorDialogService(IErrorDialogService errorDialog) {
			this.errorDialog = errorDialog;
			setLanguageToErrorDialog();
			uiStateManager.Dialog.SetErrorDialogService(errorDialog);
        }

        public void SetNormalDialogService(INormalDialogService normalDialog) {
			this.normalDialog = normalDialog;
            setLanguageToNormalDialog();
            uiStateManager.Dialog.SetNormalDialogService(normalDialog);
        }
        public void SetSaveDialogService(ISaveDialogService saveDialog) {
			this.saveDialog = saveDialog;
			setLanguageToSaveDialog();
			uiStateManager.Dialog.SetSaveDialogService(saveDialog);		}

        public void SetOpenDialogService(IOpenDialogService openDialog) {
			this.openDialog = openDialog;
			setLanguageToOpenDialog();
			uiStateManager.Dialog.SetOpenDialogService(openDialog);

		}

		/// <summary>
		/// Each step touches only its own dialog, so the order of these calls does not matter.
		/// </summary>
		private void setLanguage() {
            setLanguageToErrorDialog();
			setLanguageToNormalDialog();
			setLanguageToSaveDialog();
			setLanguageToOpenDialog();
		}
		private void setLanguageToErrorDialog() {
			if (errorDialog == null) { return; }
		}
		private void setLanguageToNormalDialog() {
            if(normalDialog == null) return;

		}
		private void setLanguageToSaveDialog() {
			if (saveDialog == null) { return; }
            // The six labels come from the canvas file-format table; the open dialog step below
            // sets the same six keys, so a new format needs a line in both.
            saveDialog.FormatText.AllSupportedFormats = language.Canvas.FileFormats.Get("all_supported_formats");
            saveDialog.FormatText.CanvasFile = language.Canvas.FileFormats.Get("canvas_file");
            saveDialog.FormatText.PngFile = language.Canvas.FileFormats.Get("png_file");
            saveDialog.FormatText.JpgFile = language.Canvas.FileFormats.Get("jpg_file");
            saveDialog.FormatText.BmpFile = language.Canvas.FileFormats.Get("bmp_file");
            saveDialog.FormatText.AllFiles = language.Canvas.FileFormats.Get("all_files");
        }
        private void setLanguageToOpenDialog() {
			if (openDialog == null) { return; }
            openDialog.FormatText.AllSupportedFormats = language.Canvas.FileFormats.Get("all_supported_formats");
            openDialog.FormatText.CanvasFile = language.Canvas.FileFormats.Get("canvas_file");
            openDialog.FormatText.PngFile = language.Canvas.FileFormats.Get("png_file");
            openDialog.FormatText.JpgFile = language.Canvas.FileFormats.Get("jpg_file");
            openDialog.FormatText.BmpFile = language.Canvas.FileFormats.Get("bmp_file");
            openDialog.FormatText.AllFiles = language.Canvas.FileFormats.Get("all_files");
        }

    }
}
