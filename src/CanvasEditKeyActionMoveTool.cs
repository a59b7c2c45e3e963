/*
 * Arrow keys move the marquee when one is enabled. Otherwise they translate the base texture
 * through the command layer. The step is one pixel, or one grid cell when snapping is on, and the
 * canvas is refreshed after each move.
 */
namespace SpriteEditor
{
	/// <summary>
	/// 移動ツール状態下の、キーボード操作。
	/// </summary>
	internal class CanvasEditKeyActionMoveTool : ICanvasEditKeyAction
	{
		private CanvasEditOperationArguments args;
		private ICanvas? c => args.UiStateGroup.Canvas;

		public CanvasEditKeyActionMoveTool(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void KeyDown(EditorKeyEventArgs e)
		{
			if (c == null) { return; }
			var gs = getMovement(e);

			if (c.Marquee.Enabled)
			{
				var p = c.Marquee.Location;
				c.Cmd.Marquee.SetLocation(new Point(p.X + gs.X, p.Y + gs.Y), "move_tool_idle_key_down");
				c.Refresh();
				return;
			}

			// Without an active marquee the base texture itself is shifted by the step, using its
			// own command tag.
			c.Cmd.Layers.TranslateBaseTexture(gs, "move_tool_button_move");
			c.Refresh();
		}

		public void KeyUp(EditorKeyEventArgs e)
		{

		}

		/// <summary>
		/// Turns an arrow key into a signed step on a single axis; any other key gives (0,0). For
		/// example, Left with a 16x16 grid gives (-16,0).
		/// </summary>
		private Point getMovement(EditorKeyEventArgs e)
		{
			int movX, movY;
			if (args.Methods.IsSnappingToGrid(c))
			{
				movX = c.GridSize.Width;
				movY = c.GridSize.Height;
			}
			else
			{
				movX = 1;
				movY = 1;
			}

			if (e.KeyCode == Keys.Left) { return new Point(-movX, 0); }
			else if (e.KeyCode == Keys.Right) { return new Point(movX, 0); }
			else if (e.KeyCode == Keys.Up) { return new Point(0, -movY); }
			else if (e.KeyCode == Keys.Down) { return new Point(0, movY); }
			return new Point(0, 0);
		}
	}
}
