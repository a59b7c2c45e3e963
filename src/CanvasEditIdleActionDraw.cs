/*
 * While no button is pressed, shows a brush-tip preview on the current layer. The tip is a filled
 * ellipse LineWidth pixels across, drawn on a temporary layer context in the colour chosen by
 * ColorType. MouseMove rebuilds the context when the canvas or the current layer changes and
 * otherwise just erases the last tip before drawing the new one. A main-colour change recolours
 * the visible tip at once. The cursor shows No when the canvas is not drawable.
 */
using System.Drawing;

namespace SpriteEditor
{
	// 何も押してない状態の時の動作
	internal class CanvasEditIdleActionDraw : ICanvasEditIdleAction
	{
		public GuiCursorType CursorType;
		public CanvasEditDrawColorType ColorType;
		public int LineWidth = 1;

		CanvasEditOperationArguments args;

		/// <summary>
		/// Preview context tied to one canvas, one layer and one colour chosen when it was created;
		/// null while the pointer is outside.
		/// </summary>
		CanvasTemporaryImageLayerContext tempCtx;


		public CanvasEditIdleActionDraw(CanvasEditOperationArguments args)
		{
			this.args = args;

			// Refills the last drawn rectangle in the new main colour, so the preview follows a
			// palette change without waiting for the mouse to move.
			this.args.UiStateGroup.Slot.EvMainColorIndexChanged += () =>
			{
				if (tempCtx != null)
				{
					tempCtx.SetColor(args.UiStateGroup.Canvas.Palette.MainColorIndex);
					tempCtx.FillEllipse(tempCtx.LastDrawingRect);
					tempCtx.Render(tempCtx.DrawingRect);
				}
			};
		}


		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			// Nothing is drawn when there is no current root or no current layer.
			if (e.Canvas.LayerSelector.CurrentRoot == null)
			{
				return;
			}
			if (e.Canvas.LayerSelector.CurrentRoot.CurrentLayer == -1)
			{
				// レイヤーがない時
				return;
			}

			if (args.Methods.IsDrawable(args.UiStateGroup.Canvas))
			{
				args.Workspace.SetCursor(CursorType);
			}
			else
			{
				args.Workspace.SetCursor(GuiCursorType.No);
			}

			// The draw colour is fixed when the context is created, so a new context is also
			// needed whenever the current layer changes.
			if (tempCtx == null || tempCtx.Canvas != e.Canvas || tempCtx.LayerHash != e.Canvas.LayerSelector.CurrentRoot.CurrentLayer)
			{
				tempCtx?.End(tempCtx.LastDrawingRect);
				tempCtx?.Dispose();

				int hash = e.Canvas.LayerSelector.CurrentRoot.CurrentLayer;
				byte color = args.Methods.GetDrawColor(e.Canvas, this.ColorType);
				tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageLayerContext(e.Canvas, hash, color);
			}
			else
			{
				tempCtx.Clear(tempCtx.LastDrawingRect);
			}

			// The rectangle is centred on the pointer, e.g. LineWidth 3 at (10,10) gives
			// (9,9,3,3). An even width leans to the bottom-right, e.g. width 4 gives (8,8,4,4).
			tempCtx.FillEllipse(new Rectangle(e.CanvasPx.X - this.LineWidth / 2, e.CanvasPx.Y - this.LineWidth / 2, this.LineWidth, this.LineWidth));
			tempCtx.Render(tempCtx.DrawingRect);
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
			if (args.Methods.IsDrawable(args.UiStateGroup.Canvas))
			{
				args.Workspace.SetCursor(CursorType);
			}
			else
			{
				args.Workspace.SetCursor(GuiCursorType.No);
			}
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
