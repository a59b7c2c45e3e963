/*
 * Starts a grid-resize mode on construction, forwards grid visibility and size from the view
 * through SetValues, reads the mode's current values back on each property access, and passes the
 * end request and window position to End.
 */
using SpriteEditor.Application;
using System.Drawing;

namespace SpriteEditor.ViewModel
{
	internal class SubWindowGridResizeViewModel
	{
		public readonly BindManager Bind;

		public Point  WindowLocation => mode.WindowLocation;   // モード開始時のウインドウ位置。更新してはならない。
		public bool   GridVisible    => mode.GridVisible;
		public Size	  GridSize       => mode.GridSize;


		public SubWindowGridResizeViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			mode = args.App.Modes.CreateModeGridResizeAppService();
			mode.Start();
		}

		public void SetValues(bool gridVisible, Size gridSize)
		{
			mode.SetValues(gridVisible, gridSize);
		}

		public void End(bool executeResize, Point windowLocation)
		{
			mode.End(executeResize, windowLocation);
		}


		private ModeGridResizeAppService mode;
	}
}
