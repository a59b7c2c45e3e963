/*
 * Rectangular marquee selection while a button is held. MouseDown starts two drags, one in canvas
 * pixels for the rectangle and one in device pixels to measure how far the hand has moved.
 * maskingEnabled controls whether the rectangle is previewed and later applied. MouseUp turns the
 * last previewed rectangle into a fully set mask and adds it, subtracts it or sets it according to
 * Mode. Without a preview it clears the marquee. OnEnd resets both drags and disposes the preview
 * context.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	class CanvasEditSubActionRectangularMarquee : ICanvasEditButtonSubAction
	{
		public MarqueeSelectingMode Mode;

		CanvasEditOperationArguments args;

		/// <summary>
		/// True once a drag counts as a selection rather than a plain click that deselects.
		/// </summary>
		bool maskingEnabled;
		DragAndDrop dragCanvasPx;
		/// <summary>
		/// Device-pixel drag, used only for the movement threshold in MouseMove, so the threshold
		/// does not depend on the zoom level.
		/// </summary>
		DragAndDrop dragDevicePx;
		CanvasTemporaryImageOppositeColorContext tempCtx;

		public event Action<ICanvasEditButtonSubAction> EvFinished = (a) => { };


		public CanvasEditSubActionRectangularMarquee(CanvasEditOperationArguments args)
		{
			this.args = args;
			this.dragCanvasPx = new DragAndDrop();
			this.dragDevicePx = new DragAndDrop();
		}


		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
			args.Workspace.SetCursor(GuiCursorType.Draw);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			dragCanvasPx.Reset();
			dragDevicePx.Reset();
			tempCtx?.Dispose();
			tempCtx = null;
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			dragCanvasPx.Start(e.CanvasPx);
			dragDevicePx.Start(e.DevicePx);

			// The preview starts at once unless the mode is Replace, grid snap is off and a
			// marquee already exists. In that case the rectangle waits for a real drag, so a
			// simple click clears the selection instead.
			maskingEnabled = Mode != MarqueeSelectingMode.Replace ||
				e.GridSnap ||
				!e.Canvas.Marquee.Enabled;


			Rectangle rect = convertDragRect(dragCanvasPx.GetRect(), e);
			if (maskingEnabled)
			{
				// An empty rectangle, e.g. one clipped to nothing outside the canvas, draws
				// nothing.
				if (rect.Width > 0 && rect.Height > 0)
				{
					tempCtx.DrawRectangle(rect, 1);
					tempCtx.Render(rect, false);
					args.UiState.MainWindowFooter.Set_Cursor_Size(rect.Location, rect.Size);
				}
			}
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished(this);
				return;
			}
			if (!dragCanvasPx.IsDragging)
			{
				return;
			}


			this.dragCanvasPx.Update(e.CanvasPx);
			this.dragDevicePx.Update(e.DevicePx);


			// 15 / 4 = 3.75 なので、 5 / 4 = 1.25 でもキックしないと正数になった時 [3]しか動かずに画面がちらつくことになる。
			if (dragDevicePx.GetRect().Width > 4 || dragDevicePx.GetRect().Height > 4)
			{
				// マスキング
				maskingEnabled = true;
			}

			Rectangle rect = convertDragRect(dragCanvasPx.GetRect(), e);
			if (maskingEnabled)
			{
				if (rect.Width > 0 && rect.Height > 0)
				{
					tempCtx.Clear(tempCtx.LastDrawingRect);
					tempCtx.DrawRectangle(rect, 1);
					tempCtx.Render(rect, false);
					args.UiState.MainWindowFooter.Set_Cursor_Size(rect.Location, rect.Size);
				}
				else
				{
					// A rectangle that has shrunk to nothing removes the preview and clears the
					// footer.
					tempCtx.Clear(tempCtx.LastDrawingRect);
					tempCtx.Render(rect, false);
					args.UiState.MainWindowFooter.Clear();
				}


				// DevicePx が、パネルの外に出ていたら scroll する（後始末はまとめてあとで）
				args.Methods.OutOfBoundsScroll(e.DevicePx);
			}
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished(this);
				return;
			}


			// 左クリックのマーキー範囲指定
			if (maskingEnabled && tempCtx.LastDrawingRect.Width > 0 && tempCtx.LastDrawingRect.Height > 0)
			{
				// The selection uses the last rectangle actually previewed, so it matches what the
				// user saw.
				Rectangle rect = tempCtx.LastDrawingRect;
				using (GLTexture8 mask = new GLTexture8(rect.Size))
				{
					GLPaint.SetTarget8(mask);
					// Every pixel of the rectangle is fully selected (255).
					GLPaint.Clear8(255);

					if (this.Mode == MarqueeSelectingMode.Add)
					{
						e.Canvas.Cmd.Marquee.AddMask(mask, rect.Location);
					}
					else if (this.Mode == MarqueeSelectingMode.Subtract)
					{
						e.Canvas.Cmd.Marquee.SubtractMask(mask, rect.Location);
					}
					else
					{
						e.Canvas.Cmd.Marquee.SetMask(mask, rect.Location);
					}
				}
			}
			else
			{
				// マーキー解除
				e.Canvas.Cmd.Marquee.Disable();
			}


			// The preview is ended whichever branch ran.
			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			// 描画先を確定
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}



		// スナップなどを適用する（範囲制限も）
		Rectangle convertDragRect(Rectangle rect, CanvasEditMouseActionArgs e)
		{
			// The rectangle is snapped when GridSnap is on, then clipped to the canvas, e.g.
			// canvas 64×64 and drag (50,10,30,20) give (50,10,14,20). A rectangle entirely outside
			// the canvas gives an empty result.
			return Rectangle.Intersect(
				e.GridSnap ? args.Methods.GetSnapRect(e.Canvas, rect, true) : dragCanvasPx.GetRect(),
				new Rectangle(Point.Empty, e.Canvas.Size));
		}

		Point clampCanvasPx(Point px, ICanvas canvas)
		{
			int x = Nztk.Clamp(px.X, 0, canvas.Size.Width - 1);
			int y = Nztk.Clamp(px.Y, 0, canvas.Size.Height - 1);
			return new Point(x, y);
		}
	}
}
