/*
 * Gives the export-frames window its starting values and carries out the export. Init must run
 * before the window reads the Initial properties. It picks the starting folder from the first
 * existing one of: the canvas export folder, the canvas file's folder, the last saved folder, then
 * Documents. Ok checks the name and folder, asks once before overwriting, and hands the writing to
 * methods.ExportFrames. Separator and zero padding go back into the session only when the export
 * succeeds, so the next opening starts with them.
 */
using System.Drawing;
using System.IO;

namespace SpriteEditor {
    internal class ModalWindowExportFramesViewModel {

        public readonly ThemeProvidingService Theme;
        public readonly ModalWindowExportFramesViewModelProperties Properties;

        private EditorSession session;
        private LanguageProvidingService language;
        private IoService io;
        private GeneralMethodProvider methods;
        private UiStateManager uiStateManager;

		/// <summary>
		/// Read live from the session; only a successful Ok writes new values.
		/// </summary>
		public string InitialSeparator { get { return session.Windows.SubExportFrames.Separator; } }
		public int InitialZeroPadding { get { return session.Windows.SubExportFrames.ZeroPadding; } }
		public string InitialDirectoryPath { get; private set; } = "";
		public string InitialFileName { get; private set; } = "";
		public float InitialScale { get; private set; } = 1;
		public Size CanvasSize { get; private set; }

		public ModalWindowExportFramesViewModel(ModelProvider models, ServiceProvider services) {
			session = models.Session;
			language = services.Language;
			io = services.IO;
			methods = services.GeneralMethods;
			uiStateManager = services.UiStateManager;

			Theme = services.Theme;
			Properties = new ModalWindowExportFramesViewModelProperties(models, services);
		}

		/// <summary>
		/// With no current canvas, the properties keep their defaults: empty folder and file name,
		/// scale 1.
		/// </summary>
		public void Init() {
			if (uiStateManager.CurrentCanvas.Canvas != null) {
				var canvas = uiStateManager.CurrentCanvas.Canvas;

				InitialFileName = canvas.FilePath.FileBaseName;

				if (Directory.Exists(canvas.ExportDirectoryPath)) {
					InitialDirectoryPath = canvas.ExportDirectoryPath;
				}
				else if (Directory.Exists(canvas.FilePath.DirectoryPath)) {
					InitialDirectoryPath = canvas.FilePath.DirectoryPath;
				}
				else if (Directory.Exists(session.File.LastSavedDirectoryPath)) {
					InitialDirectoryPath = session.File.LastSavedDirectoryPath;
				} 
				else {
					InitialDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				}


				InitialScale = canvas.ExportScale;
                CanvasSize = canvas.Size;
            }
        }

        public bool Ok(string directoryPath, string baseName, string separator, int zeroPadding, float scale) {
			if (uiStateManager.CurrentCanvas.Canvas == null) { return false; }

			var canvas = uiStateManager.CurrentCanvas.Canvas;

			// Base name and separator are checked together because they form the prefix of every
			// file name; the frame number and ".png" are appended later.
			if (!Brabenia.IsValidFileName(baseName + separator)) {
                uiStateManager.Dialog
					.ShowErrorDialog(DialogButtonType.OK, language.Alerts.Errors.Get("file_save_invalid_file_name"));
                return false;
            }

            if (!Brabenia.IsValidFilePath(directoryPath)) {
                uiStateManager.Dialog
					.ShowErrorDialog(DialogButtonType.OK, language.Alerts.Errors.Get("export_invalid_path"));
                return false;
            }

			if (!Directory.Exists(directoryPath)) {
				uiStateManager.Dialog
					.ShowErrorDialog(DialogButtonType.OK, language.Alerts.Errors.Get("export_dest_not_found"));
                return false;
            }

			// The trailing backslash lets the parts be joined by plain concatenation: "C:\out"
			// with "sprite", "_", "003" and ".png" gives "C:\out\sprite_003.png".
			if (!directoryPath.EndsWith("\\")) {
				directoryPath = directoryPath + "\\";
            }
			// A standard numeric format: with zeroPadding 3, frame 7 prints as "007"; with 0,
			// digits are not padded.
			var zeroPaddingTemplate = "D" + zeroPadding; // 0埋めの文字数

			// Indexes start at 0, so a three-frame canvas with padding 2 is checked as _00, _01
			// and _02. Only the first existing file brings up a prompt.
			for (int i = 0; i< canvas.Frames.Length; i++) {
				if (File.Exists(directoryPath + baseName + separator + i.ToString(zeroPaddingTemplate) + ".png")) {
					var result = uiStateManager.Dialog
						.ShowErrorDialog(DialogButtonType.OKCancel, language.Alerts.Confirmations.Get("file_save_overwrite"));

					// 一つでも上書き判定のものがあれば、ダイアログの返答を待ち、Yesならそこでループを抜ける
					if (result == ErrorDialogResult.Yes) {
						break;
					} 
					// ダイアログの返答がNoならそこでreturnして処理終了
					else {
						return false;
                    }
				}
			}

			var write_path_base_name = directoryPath + baseName + separator;

			var ext = ".png";

			// Separator and padding are saved only after ExportFrames reports success, so a failed
			// export leaves the previous choices.
			if (methods.ExportFrames(canvas, write_path_base_name, ext, zeroPadding, scale)) {
				session.Windows.SubExportFrames.Separator = separator;
				session.Windows.SubExportFrames.ZeroPadding = zeroPadding;
				return true;
            }
			else {
				return false;
            }
		}

	}
}
