/*
 * Backs the image sequence export dialog with one modal service created per instance. The dialog
 * reads its starting directory, base name, separator, zero padding, start index, scale and source
 * size from that service. OK hands the edited values back and returns the service's result.
 */
using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowExportImageSequenceViewModel
	{
		public readonly BindManager Bind;

		private ModalExportImageSequenceAppService modal;

		public string InitialDirectoryPath => modal.InitialDirectoryPath;
		public string InitialFileBaseName => modal.InitialFileBaseName;
		public string InitialSeparator => modal.InitialSeparator;
		public int InitialZeroPadding => modal.InitialZeroPadding;
		public int InitialStartIndex => modal.InitialStartIndex;
		public float InitialScale => modal.InitialScale;
		public Size CanvasSize => modal.SrcSize;

		public ModalWindowExportImageSequenceViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			modal = args.App.ModalWindow.CreateExportImageSequence();
		}

		public bool OK(string directoryPath, string baseName, string separator, int zeroPadding, int startIndex, float scale)
		{
			return modal.Execute(directoryPath, baseName, separator, zeroPadding, startIndex, scale);
		}
	}
}
