/*
 * Wraps a canvas-resize mode from the application layer. The constructor creates and starts the
 * mode. The view pushes anchor and size through SetValues, reads current values back through the
 * pass-through properties, and finishes with End.
 */
using SpriteEditor.Application;
using System;
using System.Drawing;

namespace SpriteEditor.ViewModel
{
	// サブウインドウはViewのコードビハインド処理あんまり多くないから、V/VMの分割気にしなくていい気がする。

	// ResizeCanvasメソッドが表示更新もしてるので、別ウインドウで同じ処理が呼ばれ、結果VMのプロパティが更新されても
	// 画面表示が更新されない問題が起きる。
	// それを避けるためプロパティを直接書き換えず、Setterで代行させている。
	internal class SubWindowCanvasResizeViewModel
	{
		public readonly BindManager Bind;

		public Point WindowLocation => mode.WindowLocation;	// モード開始時のウインドウ位置。更新してはならない。
		public Point Anchor => mode.Anchor;
		/// <summary>
		/// Read from the mode on every access, not cached.
		/// </summary>
		public Size CanvasSize => mode.CanvasSize;
		public Size GridSize => mode.GridSize;
		public bool GridVisible => mode.GridVisible;


		public event Action? EvForcedShutdown;		// 強制終了要求イベント。ウインドウを閉じる。
		public event Action? EvCanvasSizeChanged;   // キャンバスサイズ変更


		public SubWindowCanvasResizeViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			mode = args.App.Modes.CreateModeCanvasResizeAppService();
			// The handlers are attached before Start, so any events Start raises already reach
			// this view model's own events.
			mode.EvCanvasSizeChanged += () => EvCanvasSizeChanged?.Invoke();
			mode.EvForcedShutdown += () => EvForcedShutdown?.Invoke();
			mode.Start();
		}


		public void SetValues(Point anchor, Size canvasSize)
		{
			mode.SetValues(anchor, canvasSize);
		}

		public void End(bool executeResize, Point windowLocation)
		{
			mode.End(executeResize, windowLocation);
		}


		private ModeCanvasResizeAppService mode;
	}
}
