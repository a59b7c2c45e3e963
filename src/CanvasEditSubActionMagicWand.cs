/*
 * Magic-wand selection that runs while a button is held. OnStart creates an inverted-colour
 * preview context. MouseDown builds a selection mask from the clicked pixel, taken either from the
 * current layer's base image or from the composited view. The mask covers either every pixel of
 * that colour or only the connected flood-fill region. It is cropped to its bounds and previewed.
 * MouseUp applies the mask to the canvas marquee according to Mode, and OnEnd disposes the mask
 * and the context. EvFinished tells the owner that the action is done.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	// 何かのキーを押している間にも入る動作
	class CanvasEditSubActionMagicWand : ICanvasEditButtonSubAction
	{
		public bool ReferCurrentLayerOnly;
		public bool SelectAll;
		public MarqueeSelectingMode Mode;

		CanvasEditOperationArguments args;
		CanvasTemporaryImageOppositeColorContext tempCtx;
		/// <summary>
		/// Cropped selection mask, held from MouseDown until OnEnd; null when the click produced no
		/// region.
		/// </summary>
		GLTexture8 mask;
		// 切り取りImageの左上の座標
		Point maskLocation;

		/// <summary>
		/// Starts with an empty handler, so it can be raised without a null check.
		/// </summary>
		public event Action<ICanvasEditButtonSubAction> EvFinished = (a) => { };

		public CanvasEditSubActionMagicWand(CanvasEditOperationArguments args)
		{
			this.args = args;
		}

		public void OnStart(CanvasEditMouseActionStartArgs e)
		{
			tempCtx = args.Services.GeneralMethods.CreateCanvasTemporaryImageOppositeColorContext(e.Canvas);
			args.Workspace.SetCursor(GuiCursorType.Draw);
		}

		public void OnEnd(CanvasEditActionEndReason reason)
		{
			mask?.Dispose();
			mask = null;
			tempCtx?.Dispose();
			tempCtx = null;

			args.Workspace.SetCursor(GuiCursorType.Default);
		}

		public void MouseDown(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				// Without a canvas or a preview context there is nothing to select, so the action
				// finishes at once.
				EvFinished(this);
				return;
			}

			if (this.ReferCurrentLayerOnly)
			{
				// 現在のレイヤーが描画できなければ、何もしないで終わる
				if (!args.Methods.IsDrawable(e.Canvas))
				{
					EvFinished(this);
					return;
				}
			}

			// Viewの外であれば何もしない
			if (!new Rectangle(Point.Empty, e.Canvas.Size).Contains(e.CanvasPx))
			{
				// A click outside the canvas is ignored without raising EvFinished, so the action
				// stays active.
				return;
			}


			GLTexture8 maskTemp = null;
			Rectangle maskTempRect = new Rectangle();

			int currentLayerHash = e.Canvas.LayerSelector.CurrentRoot.CurrentLayer;

			if (this.SelectAll)
			{
				// SelectAll: a full-canvas mask gets 255 wherever the source pixel equals the
				// colour under the pointer.
				maskTemp = new GLTexture8(e.Canvas.Size);
				maskTempRect = new Rectangle(Point.Empty, maskTemp.Size);

				if (this.ReferCurrentLayerOnly)
				{
					LayerBaseImageArgs args = e.Canvas.Layers.GetBaseTexture(currentLayerHash);
					byte color = e.Canvas.Layers.GetPixelByBaseImage(currentLayerHash, e.CanvasPx);

					GLPaint.SetTarget8(maskTemp);
					// The source rectangle is offset by the negative layer location to map canvas
					// coordinates into layer-texture coordinates, e.g. a layer at (5,3) reads from
					// (-5,-3).
					GLPaint.FillMaskWithSpecificColor8To8(args.Texture, new Rectangle(Point.Empty, maskTemp.Size), new Rectangle(-args.Location.X, -args.Location.Y, maskTemp.Width, maskTemp.Height), 255, color);
				}
				else
				{
					IReadOnlyGLTexture32 viewTexture = e.Canvas.ViewTexture;
					NztkColor c = e.Canvas.ViewTexture.GetPixel(e.CanvasPx);

					GLPaint.SetTarget8(maskTemp);
					// The view texture is already in canvas coordinates, so the source rectangle
					// starts at the origin.
					GLPaint.FillMaskWithSpecificColor32To8(viewTexture, new Rectangle(Point.Empty, maskTemp.Size), new Rectangle(0, 0, maskTemp.Width, maskTemp.Height), 255, c);
				}
			}
			else
			{
				GLBucketResult8 maskResult;

				if (this.ReferCurrentLayerOnly)
				{
					// The clone is disposed as soon as the mask has been generated.
					using (var dammy = e.Canvas.Layers.GetBaseTextureClone(currentLayerHash))
						maskResult = GLPaint.GenerateBucketMask8(dammy, e.CanvasPx);
				}
				else
				{
					maskResult = GLPaint.GenerateBucketMask8(e.Canvas.ViewTexture, e.CanvasPx);
				}

				// When the bucket result is not enabled, maskTemp stays null and the action
				// finishes with no mask.
				if (maskResult.Enabled)
				{
					maskTemp = maskResult.Mask;
					maskTempRect = maskResult.Rect;
				}
			}

			// 左クリックのマーキー範囲指定
			if (maskTemp != null)
			{
				// Only the covered region is kept, and its top-left corner is stored so the
				// marquee commands can place the mask back on the canvas.
				mask = maskTemp.Clone(maskTempRect);
				maskLocation = maskTempRect.Location;
				maskTemp.Dispose();

				tempCtx.CopyTexture(mask, maskTempRect, new Rectangle(0, 0, mask.Width, mask.Height));
				tempCtx.Render(maskTempRect, true);
				// Returns without finishing, so the selection is applied later by MouseUp.
				return;
			}

			EvFinished(this);
		}

		public void MouseMove(CanvasEditMouseActionArgs e)
		{
		}

		public void MouseUp(CanvasEditMouseActionArgs e)
		{
			if (e.Canvas == null || tempCtx == null)
			{
				EvFinished(this);
				return;
			}

			if (mask != null)
			{
				tempCtx.End(tempCtx.LastDrawingRect);

				if (Mode == MarqueeSelectingMode.Subtract)
				{
					// Any Mode other than Subtract or Add, Replace included, replaces the marquee
					// with this mask.
					e.Canvas.Cmd.Marquee.SubtractMask(mask, maskLocation);
				}
				else if (Mode == MarqueeSelectingMode.Add)
				{
					e.Canvas.Cmd.Marquee.AddMask(mask, maskLocation);
				}
				else
				{
					e.Canvas.Cmd.Marquee.SetMask(mask, maskLocation);
				}
			}
			else
			{
				// A click that selected nothing clears the selection only in Replace mode; Add and
				// Subtract leave the selection as it is.
				if (Mode == MarqueeSelectingMode.Replace)
				{
					// マーキー解除
					e.Canvas.Cmd.Marquee.Disable();
				}
			}


			EvFinished(this);
		}

		public void OtherMouseDown(CanvasEditMouseActionArgs e)
		{
			// 描画先を確定
			if (e.Canvas == null || tempCtx == null || mask == null)
			{
				EvFinished(this);
				return;
			}

			// Another button cancels: the preview is ended and the marquee is left unchanged.
			tempCtx.End(tempCtx.LastDrawingRect);
			EvFinished(this);
		}

		public void OtherMouseUp(CanvasEditMouseActionArgs e)
		{
		}
	}
}
