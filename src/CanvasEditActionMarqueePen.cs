/*
 * Paints a freehand stroke into a temporary opposite-colour overlay, then turns the painted area
 * into a marquee mask on mouse up. The mask is added to the selection, or subtracted from it when
 * IsEraser is set. OnStart creates the overlay context and opens a workspace operation. Mouse down
 * and move draw line segments of LineWidth. Mouse up clips the drawn area to the canvas, clones
 * that buffer region as the mask, then ends the overlay and finishes. Any event that finds no
 * context finishes at once.
 */
using System;
using System.Drawing;
using System.Linq;

namespace SpriteEditor
{
	class CanvasEditActionMarqueePen : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		/// <summary>
		/// Pen width in pixels, passed to every DrawLine call.
		/// </summary>
		public int LineWidth = 1;

		public bool IsEraser;

		private CanvasEditOperationArguments args;

		DragAndDrop drag;

		CanvasTemporaryImageOppositeColorContext tempCtx;

		public CanvasEditActionMarqueePen(CanvasEditOperationArguments args)
		{
			this.args = args;

			drag = new DragAndDrop();
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			args.Workspace.SetCursor(GuiCursorType.Draw);

			args.Workspace.StartOperation();

			tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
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
			if (tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			drag.Start(e.CanvasPx);

			// A zero-length line at the press point, so a single click still marks a dot.
			tempCtx.DrawLine(e.CanvasPx, e.CanvasPx, LineWidth);
			tempCtx.Render(tempCtx.AllDrawingRect, true);

			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			// Moves that stay on the same canvas pixel are skipped, avoiding a redundant draw and
			// render.
			if (e.CanvasPx == drag.Location) return;

			drag.Update(e.CanvasPx);

			// Draws from the previous to the current position, so fast moves leave no gaps between
			// samples.
			tempCtx.DrawLine(drag.LastLocation, drag.Location, LineWidth);
			tempCtx.Render(tempCtx.AllDrawingRect, true);

			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			// Clipping to the canvas keeps Clone inside the buffer. For example, a drawing rect of
			// (-3,-3,10,10) on a 100x100 canvas becomes (0,0,7,7).
			var rect =  Rectangle.Intersect(tempCtx.AllDrawingRect, new Rectangle(Point.Empty, e.Canvas.Size));


			using (var map = e.Canvas.TemporaryImage.Buffer.Clone(rect))
			{
				if (IsEraser)
				{
					// The mask is placed at rect.Location, so the cloned pixels line up with their
					// canvas positions.
					e.Canvas.Cmd.Marquee.SubtractMask(map, rect.Location);
				}
				else
				{
					e.Canvas.Cmd.Marquee.AddMask(map, rect.Location);
				}
			}

			tempCtx.End(tempCtx.AllDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			//左クリック押下中に中クリック・右クリックを押されたらキャンセルする
			if (tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			// Discards the overlay without touching the marquee.
			tempCtx.End(tempCtx.AllDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
