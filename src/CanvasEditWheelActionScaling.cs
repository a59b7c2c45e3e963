/*
 * Zooms the canvas about the pointer when the wheel turns while nothing is pressed. A positive
 * Delta passes true to Zoom, and zero or a negative Delta passes false.
 */
namespace SpriteEditor
{
	// 何もしてない時に、マウスホイールを動かしたときの動作
	internal class CanvasEditWheelActionScaling : ICanvasEditWheelAction
	{
		CanvasEditOperationArguments args;

		public CanvasEditWheelActionScaling(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void MouseWheel(CanvasEditMouseActionArgs e)
		{
			args.Methods.Zoom(e.Canvas, e.CanvasPx, e.Delta > 0);
		}
	}
}
