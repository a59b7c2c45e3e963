/*
 * Lets the user drag out the rectangle of the first sprite frame. OnStart creates an
 * opposite-colour overlay context. Mouse down and move clamp the pointer into the canvas, take the
 * drag rectangle (snapped to the grid when GridSnap is set), draw its one-pixel outline and show
 * its position and size in the footer. Mouse up removes the outline and passes the final rectangle
 * to SetFirstSprite. A second button press, or a missing canvas or context, finishes without a
 * change. No workspace operation is opened.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	class CanvasEditActionSetSpriteFrame : ICanvasEditButtonAction
	{
		/// <summary>
		/// No default handler, so every raise uses ?.Invoke.
		/// </summary>
		public event Action<ICanvasEditButtonAction> EvFinished;

		private CanvasEditOperationArguments args;

		DragAndDrop drag;

		CanvasTemporaryImageOppositeColorContext tempCtx;

		public CanvasEditActionSetSpriteFrame(CanvasEditOperationArguments args)
		{
			this.args = args;
			drag = new DragAndDrop();
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
			args.Workspace.SetCursor(GuiCursorType.Draw);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			drag.Reset();
			tempCtx?.Dispose();
			tempCtx = null;
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished?.Invoke(this);
				return;
			}

			// The start point is clamped like every update, so the rectangle never begins outside
			// the canvas.
			drag.Start(clampCanvasPx(e.CanvasPx, e.Canvas));
			var rect =
				e.GridSnap ?
					args.Methods.GetSnapRect(e.Canvas, drag.GetRect(), true) :
					drag.GetRect();

			tempCtx.DrawRectangle(rect, 1);
			tempCtx.Render(rect, false);

			args.UiState.MainWindowFooter.Set_Cursor_Size(rect.Location, rect.Size);
		}
		
		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished?.Invoke(this);
				return;
			}

			drag.Update(clampCanvasPx(e.CanvasPx, e.Canvas));
			var rect =
				e.GridSnap ?
					args.Methods.GetSnapRect(e.Canvas, drag.GetRect(), true) :
					drag.GetRect();

			// Clears the previous outline before drawing the new one, so only the current
			// rectangle stays visible.
			tempCtx.Clear(tempCtx.LastDrawingRect);
			tempCtx.DrawRectangle(rect, 1);
			tempCtx.Render(rect, false);
			args.UiState.MainWindowFooter.Set_Cursor_Size(rect.Location, rect.Size);

			// Uses device coordinates to scroll the view when the pointer leaves it.
			args.Methods.OutOfBoundsScroll(e.DevicePx);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished?.Invoke(this);
				return;
			}

			// The outline is removed before the frame is set.
			tempCtx.End(tempCtx.LastDrawingRect);

			// Recomputed from the drag state left by the last move; the release position itself is
			// not applied.
			var rect =
				e.GridSnap ?
					args.Methods.GetSnapRect(e.Canvas, drag.GetRect(), true) :
					drag.GetRect();

			var frame = new CanvasSpriteFrame();
			frame.Location = rect.Location;
			// The frame carries only the location; the size is passed alongside it.
			e.Canvas.Cmd.SpriteFrames.SetFirstSprite(rect.Size, frame);

			EvFinished?.Invoke(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished?.Invoke(this);
				return;
			}
			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished?.Invoke(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}

		/// <summary>
		/// Keeps each coordinate in 0 to size-1. On a 64x32 canvas, (70,-5) becomes (63,0).
		/// </summary>
		private Point clampCanvasPx(Point px,ICanvas canvas)
		{
			var x = Nztk.Clamp(px.X, 0, canvas.Size.Width - 1);
			var y = Nztk.Clamp(px.Y, 0, canvas.Size.Height - 1);

			return new Point(x, y);
		}
	}
}
