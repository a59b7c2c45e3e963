/*
 * Zooms the canvas on a single mouse press, in or out according to IsZoomIn, and finishes in the
 * same call. It opens no workspace operation and ignores every other mouse event.
 */
using System;

namespace SpriteEditor
{
	/// <summary>
	/// ズームイン or ズームアウト するアクション
	/// </summary>
	class CanvasEditActionZoom : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished;

		public bool IsZoomIn;

		private CanvasEditOperationArguments args;

		public CanvasEditActionZoom(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			// The canvas pixel under the pointer is passed as the zoom point, together with the
			// direction.
			args.Methods.Zoom(e.Canvas, e.CanvasPx, IsZoomIn);
			EvFinished?.Invoke(this);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
