/*
 * Arrow keys nudge an enabled marquee by one pixel, or by one grid cell when snapping to the grid
 * is on. Each move is issued through the command layer, and the canvas is then refreshed.
 */
namespace SpriteEditor
{
	/// <summary>
	/// 矩形選択状態下の、キーボード操作。
	/// </summary>
	internal class CanvasEditKeyActionMarqueeTool : ICanvasEditKeyAction
	{
		private CanvasEditOperationArguments args;
		/// <summary>
		/// Reads the group's current canvas again on every access, so this value can change between
		/// calls.
		/// </summary>
		private ICanvas? c => args.UiStateGroup.Canvas;

		public CanvasEditKeyActionMarqueeTool(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void KeyDown(EditorKeyEventArgs e)
		{
			if (c == null) { return; }

			if (c.Marquee.Enabled)
			{
				var p = c.Marquee.Location;
				var gs =
					args.Methods.IsSnappingToGrid(c) ?
					new Point(c.GridSize.Width, c.GridSize.Height) :
					new Point(1, 1);

				if (e.KeyCode == Keys.Left)
				{
					c.Cmd.Marquee.SetLocation(new Point(p.X - gs.X, p.Y), "idle_keydown");
				}
				else if (e.KeyCode == Keys.Right)
				{
					c.Cmd.Marquee.SetLocation(new Point(p.X + gs.X, p.Y), "idle_keydown");
				}
				else if (e.KeyCode == Keys.Up)
				{
					c.Cmd.Marquee.SetLocation(new Point(p.X, p.Y - gs.Y), "idle_keydown");
				}
				else if (e.KeyCode == Keys.Down)
				{
					c.Cmd.Marquee.SetLocation(new Point(p.X, p.Y + gs.Y), "idle_keydown");
				}

				// The refresh runs for any key while the marquee is enabled, not only for the
				// arrow keys.
				c.Refresh();
			}
		}

		public void KeyUp(EditorKeyEventArgs e)
		{

		}
	}
}
