/*
 * While the transform-marquee sub-window is enabled, arrow keys translate it by one pixel, or by
 * one grid cell when snapping is on. Nothing happens while that sub-window is disabled.
 */
namespace SpriteEditor
{
	/// <summary>
	/// 矩形選択移動形状状態下の、キーボード操作。
	/// </summary>
	internal class CanvasEditKeyActionTransformMarquee : ICanvasEditKeyAction
	{
		private CanvasEditOperationArguments args;
		private ICanvas? c => args.UiStateGroup.Canvas;

		public CanvasEditKeyActionTransformMarquee(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void KeyDown(EditorKeyEventArgs e)
		{
			if (c == null) { return; }

			if (args.UiState.SubWindow.TransformMarquee.Enabled)
			{
				// Holds the step size first, and then the signed offset for the pressed arrow.
				Point g;
				if (args.Methods.IsSnappingToGrid(c))
				{
					g = new Point(c.GridSize.Width, c.GridSize.Height);
				}
				else
				{
					g = new Point(1, 1);
				}

				// Any key other than an arrow returns without calling Translate,
				// so the selection stays in place.
				if (e.KeyCode == Keys.Left) { g = new Point(-g.X, 0); }
				else if (e.KeyCode == Keys.Right) { g = new Point(g.X, 0); }
				else if (e.KeyCode == Keys.Up) { g = new Point(0, -g.Y); }
				else if (e.KeyCode == Keys.Down) { g = new Point(0, g.Y); }
				else { return; }

				args.UiState.SubWindow.TransformMarquee.Translate(g);
			}
		}

		public void KeyUp(EditorKeyEventArgs e)
		{

		}
	}
}
