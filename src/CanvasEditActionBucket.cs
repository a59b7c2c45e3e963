/*
 * Flood fill tool. OnStart commits any floating selection and opens a temporary layer context in
 * the chosen draw colour. MouseDown builds a bucket mask at the clicked pixel, either from the
 * current layer's base texture or from the composed view texture, and confines the mask to the
 * marquee when one is active. The mask is drawn into the temporary context as a solid fill or as
 * an outline. MouseUp copies the drawn area to the layer through the command layer, while a press
 * of another button ends the preview without committing it.
 */
namespace SpriteEditor
{
	internal class CanvasEditActionBucket : ICanvasEditButtonAction
	{
		#region ■フィールド

		private CanvasEditOperationArguments args;
		private CanvasTemporaryImageLayerContext? tempCtx;

		#endregion

		#region ■イベント
		public event Action<ICanvasEditButtonAction> EvFinished = a => { };
		#endregion

		#region ■公開フィールド
		public bool ReferCurrentLayerOnly;
		public bool OutlineFill;
		public CanvasEditDrawColorType ColorType;
		#endregion

		#region ■コンストラクタ
		public CanvasEditActionBucket(CanvasEditOperationArguments args)
		{
			this.args = args;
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
			// A click outside the canvas ends the action without filling anything.
			if (new Rectangle(Point.Empty, e.Canvas.Size).Contains(e.CanvasPx) == false) { EvFinished.Invoke(this); return; }
			if (e.Canvas.Marquee.Enabled && e.Canvas.Marquee.Contains(e.CanvasPx) == false) { EvFinished.Invoke(this); return; }
			// On a layer whose transparency is locked, clicking a pixel with value 0 fills nothing
			// and ends the action.
			if (e.Canvas.Layers.GetLayerInfoPaperIsTransparentLocked(tempCtx.LayerHash) && e.Canvas.Layers.GetPixelByBaseImage(tempCtx.LayerHash, e.CanvasPx) == 0) { EvFinished.Invoke(this); return; }

			// メモ：GetPixelはネイティブ関数だからよぶと重くなる

			GLBucketResult8 result;
			if (ReferCurrentLayerOnly)
			{
				// The mask is written into a clone, so the layer's own texture is left untouched.
				// The using block disposes the clone once the bucket mask exists.
				using (var work = e.Canvas.Layers.GetBaseTextureClone(tempCtx.LayerHash))
				{
					if (e.Canvas.Marquee.Enabled)
					{
						var color = work.GetPixel(e.CanvasPx);
						GLPaint.SetTarget8(work);
						// Writes, through the marquee mask, a value that always differs from the
						// clicked pixel: 255 when the pixel is 0, otherwise 0. The fill then
						// cannot spread through the pixels written here.
						GLPaint.ReverseFillMask8(e.Canvas.Marquee.Mask!, new Rectangle(Point.Empty, e.Canvas.Size), e.Canvas.Marquee.Bounds, (byte)(color == 0 ? 255 : 0));
					}

					result = GLPaint.GenerateBucketMask8(work, e.CanvasPx);
				}
			}
			else
			{
				if (e.Canvas.Marquee.Enabled)
				{
					using (var work = e.Canvas.ViewTexture.Clone())
					{
						var color = work.GetPixel(e.CanvasPx);
						GLPaint.SetTarget32(work);
						// Applies the same rule to the 32-bit view, picking whichever of black and
						// white differs from the clicked colour.
						GLPaint.ReverseFillMask32(e.Canvas.Marquee.Mask!, new Rectangle(Point.Empty, e.Canvas.Size), e.Canvas.Marquee.Bounds, color == BrabeniaColor.Black ? BrabeniaColor.White : BrabeniaColor.Black);

						result = GLPaint.GenerateBucketMask8(work, e.CanvasPx);
					}
				}
				else
				{
					// With no marquee the view texture is read directly, so no clone is needed.
					result = GLPaint.GenerateBucketMask8(e.Canvas.ViewTexture, e.CanvasPx);
				}
			}

			if (result.Enabled && result.Mask != null)
			{
				if (OutlineFill)
				{
					tempCtx.FillMaskOutline(result.Mask, result.Rect, result.Rect);
				}
				else
				{
					tempCtx.CopyTexture(result.Mask, result.Rect, result.Rect);
				}
				tempCtx.Render(tempCtx.DrawingRect);
				// The mask is disposed only after its contents have been copied into tempCtx.
				result.Mask!.Dispose();
			}

		}
		public void MouseMove(CanvasEditMouseActionArgs e)
		{
		}
		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			// An empty drawing rectangle means MouseDown drew nothing, so there is nothing to
			// commit.
			if (tempCtx == null || tempCtx.LastDrawingRect.IsEmpty)
			{
				EvFinished.Invoke(this);
				return;
			}

			// Commits the preview to the layer as a command before the temporary context is ended.
			e.Canvas.Cmd.Layers.CopyTextureFromTemporaryToMain(tempCtx.LayerHash, tempCtx.LastDrawingRect, tempCtx.Color);
			e.Canvas.Refresh();

			tempCtx.End(tempCtx.LastDrawingRect);

			EvFinished.Invoke(this);
		}
		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			if (tempCtx == null || tempCtx.LastDrawingRect.IsEmpty)
			{
				EvFinished.Invoke(this);
				return;
			}

			// 途中でキャンセルするケースなので、メインの方にはデータを追加しない。

			tempCtx.End(tempCtx.LastDrawingRect);

			EvFinished.Invoke(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{

		}
		#endregion
	}
}
