/*
 * While no button is pressed, previews the marquee tool. When Movable is set and the pointer is
 * inside the canvas's current marquee, any preview is removed and the SizeAll cursor is shown.
 * Otherwise a dot LineWidth pixels across is drawn in inverted colours on a temporary context,
 * rendered semi-transparent when Semitransparent is set, and CursorType is shown. The context is
 * rebuilt on a canvas change and ended and disposed on MouseLeave and OnEnd.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionMarquee : ICanvasEditIdleAction
	{
		public GuiCursorType CursorType;
		public bool Semitransparent;
		public bool Movable;
		public int LineWidth = 1;

		CanvasEditOperationArguments args;

		/// <summary>
		/// Inverted-colour preview context; null whenever no dot is shown.
		/// </summary>
		CanvasTemporaryImageOppositeColorContext tempCtx;


		public CanvasEditIdleActionMarquee(CanvasEditOperationArguments args)
		{
			this.args = args;
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (this.Movable && e.Canvas != null && e.Canvas.Marquee.Contains(e.CanvasPx))
			{
				// Over the selection the dot is removed entirely, so no stale dot remains while
				// the SizeAll cursor is shown.
				tempCtx?.End(tempCtx.LastDrawingRect);
				tempCtx?.Dispose();
				tempCtx = null;

				args.Workspace.SetCursor(GuiCursorType.SizeAll);
			}
			else
			{
				if (tempCtx == null || tempCtx.Canvas != e.Canvas)
				{
					tempCtx?.End(tempCtx.LastDrawingRect);
					tempCtx?.Dispose();

					tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
				}
				else
				{
					tempCtx.Clear(tempCtx.LastDrawingRect);
				}

				// Centred on the pointer, e.g. LineWidth 1 at (7,4) gives the single pixel
				// (7,4,1,1).
				tempCtx.FillEllipse(new Rectangle(e.CanvasPx.X - this.LineWidth / 2, e.CanvasPx.Y - this.LineWidth / 2, this.LineWidth, this.LineWidth));
				tempCtx.Render(tempCtx.DrawingRect, Semitransparent);

				args.Workspace.SetCursor(CursorType);
			}



			// The footer is updated in both branches.
			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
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
