/*
 * Backs the new canvas dialog with a modal service created per instance. It supplies the initial
 * canvas size, grid visibility and grid size, and passes the chosen values to the service on OK.
 */
using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class ModalWindowNewCanvasViewModel : IDisposable
	{
		public readonly BindManager Bind;

		private ModalNewCanvasAppService modalNewCanvas;

		public Size InitialCanvasSize => modalNewCanvas.InitialCanvasSize;
		public bool InitialGridVisible => modalNewCanvas.InitialGridVisible;
		public Size InitialGridSize => modalNewCanvas.InitialGridSize;

		public ModalWindowNewCanvasViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			modalNewCanvas = args.App.ModalWindow.CreateNewCanvas();
		}

		/// <summary>
		/// Empty; nothing is released here.
		/// </summary>
		public void Dispose()
		{
		}

		public void OK(Size canvasSize, bool gridVisible, Size gridSize)
		{
			modalNewCanvas.Execute(canvasSize, gridVisible, gridSize);
		}
	}
}
