/*
 * Backs the single image export dialog with a modal service created per instance. It supplies the
 * initial path, scale and canvas size, runs the save dialog, which may return null, and returns
 * the service's result on OK.
 */
using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowExportImageViewModel
	{
		public readonly BindManager Bind;

		private ModalExportImageAppService modal;

		public FilePath InitialFilePath => modal.InitialFilePath;
		public float InitialScale => modal.InitialScale;
		public Size CanvasSize => modal.CanvasSize;

		public ModalWindowExportImageViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			modal = args.App.ModalWindow.CreateExportImage();
		}

		public FilePath? ShowSaveDialog(FilePath filePath)
		{
			return modal.ShowPathDialog(filePath);
		}

		public bool OK(FilePath filePath, float scale)
		{
			return modal.Execute(filePath, scale);
		}
	}
}
