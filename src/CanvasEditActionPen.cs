/*
 * Draws a pen stroke into a temporary image tied to the current layer, then copies the drawn area
 * into the layer on mouse up. OnStart checks drawability, finishes any floating marquee, and
 * creates the temporary context with the current draw colour plus a small backup texture. Mouse
 * down draws a dot and mouse move draws segments. With SmoothLine on, an L-shaped pair of
 * one-pixel steps is redrawn as one diagonal: the previous step's area is restored from the backup
 * and a line is drawn from the earlier point. A second button press discards the stroke.
 */
using System;
using System.Drawing;
using System.Linq;

namespace SpriteEditor
{
	class CanvasEditActionPen : ICanvasEditButtonAction
	{
		public event Action<ICanvasEditButtonAction> EvFinished = (a) => { };

		public int LineWidth = 1;

		private CanvasEditOperationArguments args;

		CanvasTemporaryImageLayerContext tempCtx;

		DragAndDrop drag;

		public bool SmoothLine = false;

		/// <summary>
		/// Selects which colour GetDrawColor returns for this stroke.
		/// </summary>
		public CanvasEditDrawColorType ColorType;

		/// <summary>
		/// SmoothLine DLC 前の画像を記録する
		/// </summary>
		GLTexture8 txPrevBackup;

		/// <summary>
		/// Set right after a smoothing redraw, so the following step cannot smooth again on top of
		/// the segment that was just replaced.
		/// </summary>
		bool isJustSmoothing;

		public CanvasEditActionPen(CanvasEditOperationArguments args)
		{
			this.args = args;

			drag = new DragAndDrop();
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			if (args.Methods.IsDrawable(e.Canvas))
			{
				e.Canvas.Cmd.Marquee.FinishFloating();
				var layerHash = e.Canvas.LayerSelector.CurrentRoot.CurrentLayer;
				var color = args.Methods.GetDrawColor(e.Canvas, ColorType);
				tempCtx = new CanvasTemporaryImageLayerContext(e.Canvas, layerHash, color);
				// Sized (LineWidth+1) square, which fits the area of one single-pixel step. For
				// width W, a horizontal step's rect is (W+1) by W. Only such steps are backed up.
				txPrevBackup = new GLTexture8(new Size(LineWidth + 1, LineWidth + 1));
				args.Workspace.SetCursor(GuiCursorType.Draw);
				args.Workspace.StartOperation();
			}
			else EvFinished(this);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			txPrevBackup?.Dispose();
			txPrevBackup = null;

			args.Workspace.SetCursor(GuiCursorType.Default);
			args.Workspace.EndOperation();

			tempCtx?.Dispose();
			tempCtx = null;
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null)
			{
				//一時イメージがないならキャンセル
				EvFinished(this);
				return;
			}

			drag.Start(e.CanvasPx);

			// For LineWidth 3 at (10,10) this gives (9,9,3,3).
			var refreshRect = getDrawingRect(e.CanvasPx);

			tempCtx.DrawLine(drag.BeginLocation, drag.Location, LineWidth);
			tempCtx.Render(refreshRect);

			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null)
			{
				//一時イメージがないならキャンセル
				EvFinished(this);
				return;
			}

			// Moves with no preceding press are ignored.
			if (drag.IsDragging == false) return;

			if (e.CanvasPx == drag.Location) return;

			//前座標・現座標を移動させる
			var prevLocation = drag.LastLocation;
			// Captured before Update overwrites them. prevLocation is then the point before the
			// previous one, which becomes the start of a smoothed diagonal.
			var prevMotion = drag.LastMotion;
			drag.Update(e.CanvasPx);

			//laMotionからイチイチにはみ出していく動き（４５°）かを判定する
			var refreshRect = getDrawingRect(drag.Location, drag.LastLocation);

			// If the last step was smoothed, this branch is skipped, and the else branch backs up
			// and draws normally.
			if (!isJustSmoothing && shouldSmoothing(drag.LastMotion, prevMotion))
			{
				//戻す・描画する
				var copyFromRect = new Rectangle
				(
					tempCtx.LastDrawingRect.Location,
					tempCtx.LastDrawingRect.Size
				);

				// Pairs the last drawing area with a same-size area at the backup's origin. That
				// is where the unsmoothed branch copied the pre-draw pixels.
				var copyToRect = new Rectangle
				(
					Point.Empty,
					tempCtx.LastDrawingRect.Size
				);

				tempCtx.CopyTexture(txPrevBackup, copyFromRect, copyToRect);
				tempCtx.DrawLine(drag.Location, prevLocation, LineWidth);

				isJustSmoothing = true;
			}
			else
			{
				// A backup is taken only for single-pixel axis steps, since only those can be
				// smoothed later. It copies refreshRect from the temporary buffer before this
				// step's line is drawn.
				if(SmoothLine && isUnsmoothMotion(drag.LastMotion))
				{
					//バックアップ用DLCを取る
					//描画先DLCをDrawLine前の状態に戻す
					GLPaint.SetTarget8(txPrevBackup);
					// Cleared first, so pixels from an earlier backup do not remain outside the
					// copied area.
					GLPaint.Clear8();
					GLPaint.CopyTexture8To8
					(
						e.Canvas.TemporaryImage.Buffer,
						0,
						0,
						refreshRect
					);
				}

				//描画処理を
				tempCtx.DrawLine(drag.Location, drag.LastLocation, LineWidth);

				isJustSmoothing = false;
			}
			// Renders everything drawn so far, including any area that was just restored.
			tempCtx.Render
			(
				tempCtx.AllDrawingRect
			);

			args.UiState.MainWindowFooter.Set_Cursor(e.CanvasPx);
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null)
			{
				//一時イメージがないならキャンセル
				EvFinished(this);
				return;
			}

			// A release with no press does nothing and does not finish the action.
			if (drag.IsDragging == false) return;

			drag.End(e.CanvasPx);

			// Commits over the whole stroke's drawing rect, using the layer and colour fixed when
			// the context was created in OnStart.
			e.Canvas.Cmd.Layers.CopyTextureFromTemporaryToMain
			(
				tempCtx.LayerHash, tempCtx.AllDrawingRect, tempCtx.Color
			);
			e.Canvas.Refresh();
			tempCtx.End(tempCtx.AllDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			//左クリック押下中に中クリック・右クリックを押されたらキャンセルする
			if (tempCtx == null)
			{
				//一時イメージがないのならキャンセルする
				EvFinished(this);
				return;
			}

			// Without an active drag the extra press is ignored; with one, the stroke is discarded
			// and nothing reaches the layer.
			if (drag.IsDragging == false) return;

			drag.End(e.CanvasPx);

			//何もせずに処理終了
			tempCtx.End(tempCtx.AllDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}

		/// <summary>
		/// True only for a step of exactly one pixel along one axis, such as (1,0) or (0,-1). Steps
		/// like (1,1) and (2,0) return false.
		/// </summary>
		private bool isUnsmoothMotion(Point motion)
		{
			return
				(Math.Abs(motion.X) == 1 && motion.Y == 0) ||
				(motion.X == 0 && Math.Abs(motion.Y) == 1);
		}

		/// <summary>
		/// スムージングすべきかどうかを判定する
		/// </summary>
		/// <param name="motion"></param>
		/// <param name="lastMotion"></param>
		/// <returns></returns>
		private bool shouldSmoothing(Point motion, Point lastMotion)
		{
			// The product test requires the two steps to lie on different axes. For (1,0) then
			// (0,1), both products are 0, so smoothing applies. For (1,0) then (1,0), X gives 1,
			// so it does not.
			return
				SmoothLine &&
				isUnsmoothMotion(motion) &&
				isUnsmoothMotion(lastMotion) &&
				(motion.X * lastMotion.X == 0 && motion.Y * lastMotion.Y == 0);
		}

		/// <summary>
		/// 指定した座標を中心とする線幅分の矩形を返す。
		/// </summary>
		/// <param name="px"></param>
		/// <returns></returns>
		private Rectangle getDrawingRect(Point px)
		{
			// Integer division centres the square. LineWidth 4 at (10,10) gives (8,8,4,4).
			return new Rectangle(new Point(px.X - LineWidth / 2, px.Y - LineWidth / 2), new Size(LineWidth, LineWidth));
		}

		/// <summary>
		/// 指定した２点を繋ぐ矩形を返す。
		/// </summary>
		/// <param name="pt1"></param>
		/// <param name="pt2"></param>
		/// <returns></returns>
		private Rectangle getDrawingRect(Point pt1, Point pt2)
		{
			// For example, (5,7) and (8,6) with width 3 give x=4, y=5, w=6, h=4.
			var x = Nztk.Min(pt1.X, pt2.X) - LineWidth / 2;
			var y = Nztk.Min(pt1.Y, pt2.Y) - LineWidth / 2;
			var w = Math.Abs(pt1.X - pt2.X) + LineWidth;
			var h = Math.Abs(pt1.Y - pt2.Y) + LineWidth;

			return new Rectangle(x, y, w, h);
		}
	}
}
