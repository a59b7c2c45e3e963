/*
 * Draws a straight line by dragging. MouseDown starts the drag and draws a line with both ends at
 * the pressed point. MouseMove clears the last drawn area and redraws the line from the start
 * point to the new end point. Holding Ctrl snaps that end point to a multiple of 45 degrees.
 * MouseUp commits the line to the layer through the command layer, while a press of another button
 * ends the preview without committing.
 */
namespace SpriteEditor
{
	internal class CanvasEditActionLine : ICanvasEditButtonAction
	{
		#region ■イベント
		public event Action<ICanvasEditButtonAction> EvFinished = a => { };
		#endregion

		#region ■公開フィールド
		public CanvasEditDrawColorType ColorType;
		public int LineWidth = 1;
		#endregion

		#region ■非公開フィールド
		private CanvasEditOperationArguments args;
		private CanvasTemporaryImageLayerContext? tempCtx;
		private DragAndDrop drag;
		#endregion

		#region ■コンストラクタ
		public CanvasEditActionLine(CanvasEditOperationArguments args)
		{
			this.args = args;
			this.drag = new DragAndDrop();
		}
		#endregion

		#region ■メソッド
		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			if (args.Methods.IsDrawable(e.Canvas))
			{
				e.Canvas.Cmd.Marquee.FinishFloating();
				var layer = e.Canvas.LayerSelector.CurrentRoot.CurrentLayer;
				var color = args.Methods.GetDrawColor(e.Canvas, ColorType);
				tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageLayerContext(e.Canvas, layer, color);
				args.Workspace.SetCursor(GuiCursorType.Draw);
				args.Workspace.StartOperation();
			}
			else
			{
				EvFinished.Invoke(this);
			}
		}
		public void OnEnd(CanvasEditActionEndReason reason)
		{
			args.Workspace.SetCursor(GuiCursorType.Default);
			args.Workspace.EndOperation();
			tempCtx?.Dispose();
			tempCtx = null;
		}
		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }

			drag.Start(e.CanvasPx);
			tempCtx.DrawLine(drag.BeginLocation, drag.Location, LineWidth);
			tempCtx.Render(tempCtx.DrawingRect);
		}
		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			if (drag.IsDragging == false) { return; }

			// Ctrl held down turns on the 45-degree constraint.
			var isDiscrete = ((Keys)e.ModifierKeys & Keys.Control) == Keys.Control;
			var newDrag = getDestinationPoint(drag.BeginLocation, e.CanvasPx, isDiscrete);
			// Skips redrawing when the end point, after any constraint, is unchanged.
			if (newDrag == drag.Location) { return; }

			drag.Update(newDrag);
			tempCtx.Clear(tempCtx.LastDrawingRect);
			tempCtx.DrawLine(drag.BeginLocation, drag.Location, LineWidth);
			tempCtx.Render(tempCtx.DrawingRect);
			args.Methods.OutOfBoundsScroll(e.DevicePx);
		}
		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			if (drag.IsDragging == false) { return; }

			e.Canvas.Cmd.Layers.CopyTextureFromTemporaryToMain(tempCtx.LayerHash, tempCtx.LastDrawingRect, tempCtx.Color);
			// The commit reads LastDrawingRect, so it has to run before End.
			tempCtx.End(tempCtx.LastDrawingRect);
			e.Canvas.Refresh();
			EvFinished.Invoke(this);
		}
		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			if (drag.IsDragging == false) { return; }

			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished.Invoke(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{

		}

		/// <summary>
		/// With isDiscrete set, the angle from origin to dist is rounded to a multiple of 2π/8.
		/// When a component of the unit direction is exactly zero, the per-axis distances are used:
		/// from (0,0), (10,3) gives an angle rounding to 0 and the end point (10,0). Otherwise the
		/// full length is projected onto the direction: (10,8) rounds to π/4, its length is about
		/// 12.81, and the end point is (9,9). Without isDiscrete, dist is returned as it is.
		/// </summary>
		private Point getDestinationPoint(Point origin, Point dist, bool isDiscrete)
		{
			if (isDiscrete) //045度刻みにする
			{
				var theta = MathF.Atan2(dist.Y - origin.Y, dist.X - origin.X);
				theta = Brabenia.RoundI(theta / MathF.PI / 2 * 8) / 8f * MathF.PI * 2;
				var ofs = new Point(Math.Abs(dist.X - origin.X), Math.Abs(dist.Y - origin.Y));
				var offset = new PointF(MathF.Cos(theta), MathF.Sin(theta));

				if (offset.X == 0 || offset.Y == 0)
				{
					return new Point(
						Brabenia.RoundI(origin.X + ofs.X * offset.X),
						Brabenia.RoundI(origin.Y + ofs.Y * offset.Y));
				}
				else
				{
					var pyt = MathF.Sqrt(ofs.X * ofs.X + ofs.Y * ofs.Y);
					return new Point(
						Brabenia.RoundI(origin.X + pyt * offset.X),
						Brabenia.RoundI(origin.Y + pyt * offset.Y));
				}
			}

			return dist;
		}
		#endregion
	}
}
