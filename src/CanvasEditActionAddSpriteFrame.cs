/*
 * Places a new sprite frame with a single click. In MouseDown the frame rectangle is computed,
 * either snapped to the grid or centred on the cursor, and then clamped inside the canvas. Its
 * outline is drawn into a temporary overlay and the frame is added through the canvas command
 * layer. MouseUp ends the overlay and reports completion, while a press of another button also
 * discards the newest undo entry. tempCtx exists only between OnStart and OnEnd, and every handler
 * finishes the action at once when it is null.
 */
namespace SpriteEditor
{
	internal class CanvasEditActionAddSpriteFrame : ICanvasEditButtonAction
	{
		private CanvasEditOperationArguments args;
		private DragAndDrop drag;
		private CanvasTemporaryImageOppositeColorContext? tempCtx;

		public event Action<ICanvasEditButtonAction> EvFinished = a => { };

		public CanvasEditActionAddSpriteFrame(CanvasEditOperationArguments args)
		{
			this.args = args;
			this.drag = new DragAndDrop();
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

			int w = e.Canvas.SpriteFrames.Size.Width;
			int h = e.Canvas.SpriteFrames.Size.Height;

			if (w <= 0 || h <= 0)
			{
				EvFinished?.Invoke(this);
				return;
			}

			Rectangle frameRect;
			if (e.GridSnap)
			{
				// Integer division rounds the point down to the origin of its grid cell. For
				// example, X=37 with a grid width of 16 gives 37/16=2, and 2*16=32.
				frameRect = new Rectangle(e.CanvasPx.X / e.Canvas.GridSize.Width * e.Canvas.GridSize.Width,
										  e.CanvasPx.Y / e.Canvas.GridSize.Height * e.Canvas.GridSize.Height, w, h);
			}
			else
			{
				// Centres the frame on the cursor. For example, a cursor X of 50 with w=32 gives
				// X=34.
				frameRect = new Rectangle(e.CanvasPx.X - w / 2, e.CanvasPx.Y - h / 2, w, h);
			}

			// Keeps the whole frame inside the canvas. For example, on a canvas 100 wide with
			// w=32, an X of 80 becomes 68.
			frameRect.X = Brabenia.Clamp(frameRect.X, 0, e.Canvas.Size.Width - w);
			frameRect.Y = Brabenia.Clamp(frameRect.Y, 0, e.Canvas.Size.Height - h);
			tempCtx.DrawRectangle(frameRect, 1);
			tempCtx.Render(tempCtx.DrawingRect, false);
			args.UiState.MainWindowFooter.Set_Cursor_Size(frameRect.Location, frameRect.Size);

			CanvasSpriteFrame sf = new CanvasSpriteFrame();
			sf.Location = frameRect.Location;
			e.Canvas.Cmd.SpriteFrames.AddSprite(sf);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{

		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished?.Invoke(this);
				return;
			}

			tempCtx.End(tempCtx.LastDrawingRect);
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
			// When MouseDown has added a frame, this removes that command, so the placement is
			// cancelled.
			e.Canvas.Cmd.DeleteNewestUndoEntry(true);
			EvFinished?.Invoke(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{

		}
	}
}
