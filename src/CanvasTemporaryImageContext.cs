/*
 * Wraps a canvas's temporary image in drawing contexts that also record the area each call
 * touches. The shared common class adds every draw's bounds to DrawingRect, which holds what was
 * drawn since the last render, and to AllDrawingRect, which accumulates over the context's life.
 * RenderSetup moves DrawingRect into LastDrawingRect before each render. The layer context masks
 * every draw by the marquee selection and the layer's transparency lock, and it re-renders its
 * last area on undo or redo. The opposite-color context renders against a composite of the tiled
 * canvas background and the canvas view. End clears a given area and refreshes.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

class CanvasTemporaryImageContextCommon
{
	/// <summary>
	/// DrawingRect is emptied by RenderSetup. LastDrawingRect holds the area that was pending at
	/// the last render. AllDrawingRect is never cleared by this class.
	/// </summary>
	public readonly UpdatedRect DrawingRect;
	public readonly UpdatedRect LastDrawingRect;
	public readonly UpdatedRect AllDrawingRect;
	private ICanvas canvas;

	public CanvasTemporaryImageContextCommon(ICanvas canvas)
	{
		this.canvas = canvas;
		this.DrawingRect = new UpdatedRect();
		this.LastDrawingRect = new UpdatedRect();
		this.AllDrawingRect = new UpdatedRect();
	}

	/// <summary>
	/// Clears the area in both the temporary image and its rendering image, then refreshes with an
	/// empty rectangle. None of the tracked rectangles are reset.
	/// </summary>
	public void End(Rectangle clearRect)
	{
		this.canvas.TemporaryImage.Clear(clearRect);
		this.canvas.TemporaryImage.ClearRenderingImage(clearRect);
		this.canvas.TemporaryImage.RenderRefresh(Rectangle.Empty);
	}

	public void Clear(Rectangle rect)
	{
		this.canvas.TemporaryImage.Clear(rect);
		this.canvas.TemporaryImage.ClearRenderingImage(rect);
	}

	/// <summary>
	/// Only marks the area as pending, without drawing, so that the next render covers it again.
	/// The layer context uses this after undo or redo.
	/// </summary>
	public void Redraw(Rectangle rect)
	{
		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
	}

	/// <summary>
	/// The bounds are the endpoints' box, grown by half the width on the leading side and by the
	/// full width in size. For example, (10,20)-(30,25) with width 4 gives left 8, top 18, width 24
	/// and height 9. With an odd width such as 3, the leading side gets 1 extra pixel and the
	/// trailing side gets 2. The rectangle is returned so the caller can mask exactly this area.
	/// </summary>
	public Rectangle DrawLine(Point pt0, Point pt1, int lineWidth)
	{
		int left = Nztk.Min(pt0.X, pt1.X) - (lineWidth / 2);
		int top = Nztk.Min(pt0.Y, pt1.Y) - (lineWidth / 2);
		int width = Math.Abs(pt0.X - pt1.X) + lineWidth;
		int height = Math.Abs(pt0.Y - pt1.Y) + lineWidth;
		var rect = new Rectangle(left, top, width, height);

		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
		this.canvas.TemporaryImage.DrawLine(pt0, pt1, lineWidth);
		return rect;
	}

	public void FillRectangle(Rectangle rect)
	{
		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
		this.canvas.TemporaryImage.FillRectangle(rect);
	}

	public void DrawRectangle(Rectangle rect, int lineWidth)
	{
		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
		this.canvas.TemporaryImage.DrawRectangle(rect, lineWidth);
	}

	public void FillEllipse(Rectangle rect)
	{
		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
		this.canvas.TemporaryImage.FillEllipse(rect);
	}

	public void DrawEllipse(Rectangle rect, int lineWidth)
	{
		this.DrawingRect.Add(rect);
		this.AllDrawingRect.Add(rect);
		this.canvas.TemporaryImage.DrawEllipse(rect, lineWidth);
	}

	/// <param name="dstRect">描画先のサイズは<paramref name="srcRect"/>と等しくします。</param>
	/// <param name="srcRect"><paramref name="tx"/>の<paramref name="srcRect"/>を使用し、<paramref name="dstRect"/>に描画します。</param>
	public void FillMaskOutline(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
	{
		// Only dstRect is recorded; srcRect is expected to have the same size.
		this.DrawingRect.Add(dstRect);
		this.AllDrawingRect.Add(dstRect);
		this.canvas.TemporaryImage.FillMaskOutline(tx, dstRect, srcRect);
	}

	/// <param name="dstRect">描画先のサイズは<paramref name="srcRect"/>と等しくします。</param>
	/// <param name="srcRect"><paramref name="tx"/>の<paramref name="srcRect"/>を使用し、<paramref name="dstRect"/>に描画します。</param>
	public void CopyTexture(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
	{
		this.DrawingRect.Add(dstRect);
		this.AllDrawingRect.Add(dstRect);
		this.canvas.TemporaryImage.CopyTexture(tx, dstRect, srcRect);
	}

	/// <summary>
	/// Must run before each render. It snapshots the pending area and resets DrawingRect so the
	/// next batch of draws starts empty.
	/// </summary>
	public void RenderSetup()
	{
		this.LastDrawingRect.Set(this.DrawingRect.Rect);
		this.DrawingRect.Clear();
	}
}

/// <summary>
/// Draws into the temporary image on behalf of the layer identified by LayerHash. After every draw
/// it applies masking over the same area, and Render composites the result using the current Color.
/// </summary>
class CanvasTemporaryImageLayerContext : IDisposable
{
	public readonly ICanvas Canvas;
	public readonly int LayerHash;
	private readonly CanvasTemporaryImageContextCommon common;
	public byte Color { get; private set; }
	public Rectangle DrawingRect => this.common.DrawingRect.Rect;
	public Rectangle LastDrawingRect => this.common.LastDrawingRect.Rect;
	public Rectangle AllDrawingRect => this.common.AllDrawingRect.Rect;

	/// <summary>
	/// <see cref="ICanvasTemporaryImage"/>の機能の使い方<br/>
	/// -------<br/>
	/// <paramref name="color"/>は255の場合、半透明にできる<br/>
	/// 0か1の時は不透明にできる<br/>
	/// 機能[0]、[1]：塗りつぶし、ぼかし用<br/>
	/// 機能[2]、[3]：描く、消しゴム用<br/>
	/// </summary>
	public CanvasTemporaryImageLayerContext(ICanvas canvas, int layerHash, byte color)
	{
		this.Canvas = canvas;
		this.LayerHash = layerHash;
		this.Color = color;
		this.common = new CanvasTemporaryImageContextCommon(canvas);
		// These subscriptions keep this context reachable from the canvas command object until
		// Dispose removes them.
		this.Canvas.Cmd.EvUndoExecuted += onCanvasCommandExecuted;
		this.Canvas.Cmd.EvRedoExecuted += onCanvasCommandExecuted;
	}

	public void Dispose()
	{
		this.Canvas.Cmd.EvUndoExecuted -= onCanvasCommandExecuted;
		this.Canvas.Cmd.EvRedoExecuted -= onCanvasCommandExecuted;
	}

	public void End(Rectangle clearRect)
	{
		this.common.End(clearRect);
	}

	public void Clear(Rectangle rect)
	{
		this.common.Clear(rect);
	}

	public void DrawLine(Point pt0, Point pt1, int lineWidth)
	{
		var rect = this.common.DrawLine(pt0, pt1, lineWidth);
		// DrawLine masks the rectangle computed by the common class, which includes the line
		// width.
		this.masking(rect);
	}

	public void FillRectangle(Rectangle rect)
	{
		this.common.FillRectangle(rect);
		this.masking(rect);
	}
	public void DrawRectangle(Rectangle rect, int lineWidth)
	{
		this.common.DrawRectangle(rect, lineWidth);
		this.masking(rect);
	}

	public void FillEllipse(Rectangle rect)
	{
		this.common.FillEllipse(rect);
		this.masking(rect);
	}

	public void DrawEllipse(Rectangle rect, int lineWidth)
	{
		this.common.DrawEllipse(rect, lineWidth);
		this.masking(rect);
	}

	/// <param name="dstRect">描画先のサイズは<paramref name="srcRect"/>と等しくします。</param>
	/// <param name="srcRect"><paramref name="tx"/>の<paramref name="srcRect"/>を使用し、<paramref name="dstRect"/>に描画します。</param>
	public void FillMaskOutline(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
	{
		this.common.FillMaskOutline(tx, dstRect, srcRect);
		this.masking(dstRect);
	}

	/// <param name="dstRect">描画先のサイズは<paramref name="srcRect"/>と等しくします。</param>
	/// <param name="srcRect"><paramref name="tx"/>の<paramref name="srcRect"/>を使用し、<paramref name="dstRect"/>に描画します。</param>
	public void CopyTexture(IReadOnlyGLTexture8 tx, Rectangle dstRect, Rectangle srcRect)
	{
		this.common.CopyTexture(tx, dstRect, srcRect);
		this.masking(dstRect);
	}

	public void SetColor(byte color)
	{
		this.Color = color;
	}

	/// <summary>
	/// Uses Color as it is now, so a SetColor call takes effect at the next Render, including
	/// renders triggered by undo or redo.
	/// </summary>
	public void Render(Rectangle rect)
	{
		this.common.RenderSetup();
		this.Canvas.TemporaryImage.RenderByLayer(this.LayerHash, rect, this.Color);
		this.Canvas.TemporaryImage.RenderRefresh(rect);
	}

	/// <summary>
	/// Makes two independent passes of ReverseFillMask with value 0, both limited to rect. The
	/// first uses the marquee mask placed at the marquee location. The second runs only for a
	/// transparency-locked layer and uses the layer's base texture at that texture's own location.
	/// </summary>
	private void masking(Rectangle rect)
	{
		if (this.Canvas.Marquee.Mask != null)
		{
			var marqueeRect = new Rectangle(this.Canvas.Marquee.Location, this.Canvas.Marquee.Mask.Size);
			this.Canvas.TemporaryImage.ReverseFillMask(this.Canvas.Marquee.Mask, rect, marqueeRect, 0);
		}

		if (this.Canvas.Layers.GetLayerInfoPaperIsTransparentLocked(this.LayerHash) == true)
		{
			var srcParent = this.Canvas.Layers.GetBaseTexture(this.LayerHash);
			var srcTexture = srcParent.Texture;
			var srcRect = new Rectangle(srcParent.Location, srcTexture.Size);
			this.Canvas.TemporaryImage.ReverseFillMask(srcTexture, rect, srcRect, 0);
		}
	}

	/// <summary>
	/// Marks the last rendered area as pending and renders it again. The argument is evaluated
	/// before Render runs RenderSetup, so the old LastDrawingRect value is what gets rendered, even
	/// though RenderSetup then replaces it.
	/// </summary>
	private void onCanvasCommandExecuted(ICanvas canvas)
	{
		DebugTools.Log("TEST");
		this.common.Redraw(this.LastDrawingRect);
		this.Render(this.LastDrawingRect);
	}
}

/// <summary>
/// Unlike the layer context, this one applies no masking and has no undo or redo subscription, so
/// Dispose has nothing to release.
/// </summary>
class CanvasTemporaryImageOppositeColorContext : IDisposable
{
	public readonly ICanvas Canvas;
	private GeneralTextureProvider textures;
	private readonly CanvasTemporaryImageContextCommon common;
	public Rectangle DrawingRect => this.common.DrawingRect.Rect;
	public Rectangle LastDrawingRect => this.common.LastDrawingRect.Rect;
	public Rectangle AllDrawingRect => this.common.AllDrawingRect.Rect;

	public CanvasTemporaryImageOppositeColorContext(ICanvas canvas, GeneralTextureProvider textures)
	{
		this.Canvas = canvas;
		this.textures = textures;
		this.common = new CanvasTemporaryImageContextCommon(canvas);
	}

	public void Dispose()
	{

	}

	public void End(Rectangle clearRect)
	{
		this.common.End(clearRect);
	}

	public void Clear(Rectangle rect)
	{
		this.common.Clear(rect);
	}

	public void DrawLine(Point pt0, Point pt1, int lineWidth)
	{
		this.common.DrawLine(pt0, pt1, lineWidth);
	}
	public void DrawRectangle(Rectangle rect, int lineWidth)
	{
		this.common.DrawRectangle(rect, lineWidth);
	}

	public void FillEllipse(Rectangle rect)
	{
		this.common.FillEllipse(rect);
	}

	/// <summary>
	/// <paramref name="srcRect"/>を使用しているので大きいテクスチャを<paramref name="distRect"/>に合わせて小さくすることが不可能
	/// </summary>
	public void CopyTexture(IReadOnlyGLTexture8 tx, Rectangle distRect, Rectangle srcRect)
	{
		this.common.CopyTexture(tx, distRect, srcRect);
	}

	/// <summary>
	/// Builds a backdrop in the shared 32-bit multi-use texture, sized to rect. It tiles the canvas
	/// background first, then draws the canvas view region rect over it. The temporary image is
	/// rendered in opposite color against that backdrop, with alpha 0.8 when semitransparent and
	/// 1.0 otherwise.
	/// </summary>
	public void Render(Rectangle rect, bool semitransparent)
	{
		this.common.RenderSetup();

		var srcTexture = this.textures.CanvasBackground;
		var distRect = new Rectangle(Point.Empty, rect.Size);
		// The tile source origin is shifted by rect's position. For example, a 16×16 background
		// with rect at (5,3) gives a source origin of (11,13).
		var srcRect = new Rectangle(srcTexture.Width - rect.X, srcTexture.Height - rect.Y, srcTexture.Width, srcTexture.Height);

		// The save and restore calls use the same key and bracket the target switch, so the
		// previous render target is back in place before RenderByOppositeColor runs.
		GLPaint.SaveTarget("paint_temporary_ctx");
		GLPaint.SetupMultiUseTexture32(distRect.Size);
		GLPaint.SetTarget32(GLPaint.MultiUseTexture32);
		GLPaint.CopyTextureTiling32To32(srcTexture, distRect, srcRect);
		GLPaint.DrawTexture32To32(this.Canvas.ViewTexture, distRect, rect);
		GLPaint.RestoreTarget("paint_temporary_ctx");

		var alpha = semitransparent == true ? 0.8F : 1.0F;
		this.Canvas.TemporaryImage.RenderByOppositeColor(GLPaint.MultiUseTexture32, rect, distRect, alpha);
		this.Canvas.TemporaryImage.RenderRefresh(rect);
	}
}
