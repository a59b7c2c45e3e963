/*
 * While no button is pressed, shows where a sprite frame of Size pixels would land by drawing its
 * outline in inverted colours on a temporary context bound to one canvas. With grid snap on, the
 * frame's corner sits on the origin of the grid cell under the pointer, otherwise the frame is
 * centred on the pointer, and either way it is pushed back inside the canvas. The context is
 * rebuilt whenever the pointer reaches another canvas and is ended and disposed on MouseLeave and
 * OnEnd. The footer shows the frame's position and size.
 */
using System.Drawing;

namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionAddSpriteFrame : ICanvasEditIdleAction
	{
		public GuiCursorType CursorType;

		// Px
		public Size Size;

		/// <summary>
		/// Shared services and UI state, kept for the action's lifetime.
		/// </summary>
		CanvasEditOperationArguments args;

		/// <summary>
		/// Preview context for the canvas last moved over; null until the first MouseMove and again
		/// after MouseLeave or OnEnd.
		/// </summary>
		CanvasTemporaryImageOppositeColorContext tempCtx;


		public CanvasEditIdleActionAddSpriteFrame(CanvasEditOperationArguments args)
		{
			this.args = args;
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			// A context draws on one canvas only, so on a canvas change the old preview is ended
			// and disposed before a new context is made for e.Canvas.
			if (tempCtx == null || tempCtx.Canvas != e.Canvas)
			{
				tempCtx?.End(tempCtx.LastDrawingRect);
				tempCtx?.Dispose();
				tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
			}
			else
			{
				// Same canvas: the previous outline is erased so only one frame is ever visible.
				tempCtx.Clear(tempCtx.LastDrawingRect);
			}

			Rectangle rect;
			if (e.GridSnap)
			{
				// Integer division drops the remainder, e.g. grid 16 and pointer X 37 gives 37 /
				// 16 * 16 = 32.
				rect = new Rectangle(e.CanvasPx.X / e.Canvas.GridSize.Width * e.Canvas.GridSize.Width, e.CanvasPx.Y / e.Canvas.GridSize.Height * e.Canvas.GridSize.Height, Size.Width, Size.Height);
			}
			else
			{
				// Centring example: pointer (40,40) with Size 16×16 gives a frame at (32,32).
				rect = new Rectangle(e.CanvasPx.X - Size.Width / 2, e.CanvasPx.Y - Size.Height / 2, Size.Width, Size.Height);
			}
			// Keeps the whole frame on the canvas, e.g. canvas width 100 and frame width 32 limit
			// X to 0..68.
			rect.X = Nztk.Clamp(rect.X, 0, e.Canvas.Size.Width - Size.Width);
			rect.Y = Nztk.Clamp(rect.Y, 0, e.Canvas.Size.Height - Size.Height);

			tempCtx.DrawRectangle(rect, 1);
			tempCtx.Render(tempCtx.DrawingRect, false);

			args.Workspace.SetCursor(CursorType);
			args.UiState.MainWindowFooter.Set_Cursor_Size(rect.Location, rect.Size);
		}

		public void MouseEnter()
		{
		}

		public void MouseLeave()
		{
			tempCtx?.End(tempCtx.LastDrawingRect);
			tempCtx?.Dispose();
			tempCtx = null;
			args.UiState.MainWindowFooter.Clear();
		}

		public void OnStart()
		{
			args.Workspace.SetCursor(CursorType);
		}

		public void OnEnd()
		{
			tempCtx?.End(tempCtx.LastDrawingRect);
			tempCtx?.Dispose();
			tempCtx = null;
			args.Workspace.SetCursor(GuiCursorType.Default);
		}
	}
}
