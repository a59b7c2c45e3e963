/*
 * Draws rectangles and ellipses, filled or outlined, by dragging. MouseDown starts the drag and
 * draws the first shape into a temporary layer context. MouseMove clears the last drawn area and
 * redraws the shape for the new rectangle. MouseUp commits the drawing to the layer through the
 * command layer, while a press of another button ends the preview without committing. ToolType
 * selects the shape, and LineWidth applies only to the outlined kinds.
 */
namespace SpriteEditor
{
	internal class CanvasEditActionGeometricShape : ICanvasEditButtonAction
	{
		#region ■イベント
		public event Action<ICanvasEditButtonAction> EvFinished = a => { };
		#endregion

		#region ■公開フィールド
		public Tools ToolType;
		public CanvasEditDrawColorType ColorType;
		public int LineWidth = 1;
		#endregion

		#region ■非公開フィールド
		private CanvasEditOperationArguments args;
		private CanvasTemporaryImageLayerContext? tempCtx;
		private DragAndDrop drag;
		#endregion

		#region ■コンストラクタ
		public CanvasEditActionGeometricShape(CanvasEditOperationArguments args)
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
				tempCtx = new CanvasTemporaryImageLayerContext(e.Canvas, layer, color);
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

			// With grid snap on, the drag rectangle is fitted to the grid before drawing.
			var rect = e.GridSnap ? args.Methods.GetSnapRect(e.Canvas, drag.GetRect(), false) : drag.GetRect();

			drawShape(rect);
			tempCtx.Render(rect);
			// The footer shows the current point and the size of the shape.
			args.UiState.MainWindowFooter.Set_Cursor_Size(e.CanvasPx, rect.Size);
		}
		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			if (drag.IsDragging == false) { return; }
			// Skips redrawing when the pointer has not moved since the last update.
			if (e.CanvasPx == drag.Location) { return; }

			drag.Update(e.CanvasPx);
			var rect = e.GridSnap ? args.Methods.GetSnapRect(e.Canvas, drag.GetRect(), false) : drag.GetRect();
			// The previous preview must be cleared, or older shapes would remain visible when the
			// rectangle shrinks.
			tempCtx.Clear(tempCtx.LastDrawingRect);
			drawShape(rect);
			tempCtx.Render(rect);
			args.UiState.MainWindowFooter.Set_Cursor_Size(e.CanvasPx, rect.Size);
			// Scrolls the view when the pointer is dragged past its edge.
			args.Methods.OutOfBoundsScroll(e.DevicePx);
		}
		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			// A release without a drag in progress is ignored, and the action stays active.
			if (drag.IsDragging == false) { return; }
			drag.End(e.CanvasPx);

			e.Canvas.Cmd.Layers.CopyTextureFromTemporaryToMain(tempCtx.LayerHash, tempCtx.LastDrawingRect, tempCtx.Color);
			e.Canvas.Refresh();

			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished.Invoke(this);
		}
		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null) { EvFinished.Invoke(this); return; }
			if (drag.IsDragging == false) { return; }
			drag.End(e.CanvasPx);

			// 途中でキャンセルするケースなので、メインの方にはデータを追加しない。
			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished.Invoke(this);
		}
		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}

		/// <summary>
		/// Draws the shape that ToolType selects into tempCtx. Any other ToolType value draws
		/// nothing.
		/// </summary>
		private void drawShape(Rectangle rect)
		{
			if (ToolType == Tools.FillRectangle) { tempCtx.FillRectangle(rect); }
			else if (ToolType == Tools.DrawRectangle) { tempCtx.DrawRectangle(rect, LineWidth); }
			else if (ToolType == Tools.FillEllipse) { tempCtx.FillEllipse(rect); }
			else if (ToolType == Tools.DrawEllipse) { tempCtx.DrawEllipse(rect, LineWidth); }
		}
		#endregion
	}
}
