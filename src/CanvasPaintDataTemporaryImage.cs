/*
 * Describes where the current canvas's temporary image is drawn on the panel and whether the
 * canvas background goes under it. Update maps the rendered region into panel space, keeps the
 * part inside the visible display, and maps that part back to a source rect. Clearing or rendering
 * the temporary image reruns Update and raises EvLocalUpdated.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataTemporaryImage
{
	#region

	public bool Enabled { get; private set; }
	public IReadOnlyGLTexture32 TempTexture => this.@base.Canvas?.TemporaryImage.Texture;
	public Rectangle TempDisplayRect { get; private set; }
	public RectangleF TempSrcRect { get; private set; }
	public bool TempFlipH { get; private set; }
	public bool TempFlipV { get; private set; }
	public IReadOnlyGLTexture32 BgTexture => textures.CanvasBackground;
	public Rectangle BgViewport { get; private set; }
	public RectangleF BgDstRect => bg.DstRect;
	public bool BgVisible { get; private set; }
	public CanvasPaintDataOnionSkin OnionSkin { get; private set; }
	public Rectangle OnionSkinDisplayRect => this.TempDisplayRect;
	public RectangleF OnionSkinSrcRect => this.TempSrcRect;
	public event Action EvLocalUpdated;

	#endregion

	#region

	private readonly CanvasPaintDataBase @base;
	private readonly CanvasPaintDataBackground bg;
	
	private readonly GeneralTextureProvider textures;

	public CanvasPaintDataTemporaryImage(CanvasPaintDataBase @base, CanvasPaintDataBackground bg, ModelProvider models, ServiceProvider services)
	{
		this.@base = @base;
		this.bg = bg;

		this.textures = services.Textures;

		@base.Slot.EvTemporaryImageCleared += localUpdate;
		@base.Slot.EvTemporaryImageRendered += localUpdate;
	}

	#endregion
	
	#region

	public void SetOnionSkin(CanvasPaintDataOnionSkin onionSkin)
	{
		this.OnionSkin = onionSkin;
	}

	#endregion

	#region

	public void Update()
	{
		if (this.@base.Canvas != null && this.@base.Canvas.TemporaryImage.Enabled)
		{
			CanvasFacadeTemporaryImage t = this.@base.Canvas.TemporaryImage;
			// Intersecting before mapping back keeps the source and destination covering the same
			// visible area, so a region lying off-screen yields an empty rect.
			Rectangle borders = this.@base.ConvertUnitFromCanvasToPanel(t.RenderedRegion);

			this.TempDisplayRect = Rectangle.Intersect(borders, this.@base.ClippedDisplayRect);
			this.TempSrcRect = this.@base.ConvertUnitFromPanelToCanvas(this.TempDisplayRect);
			this.TempFlipH = this.@base.FlipH;
			this.TempFlipV = this.@base.FlipV;
			this.BgViewport = this.TempDisplayRect;
			// The background is drawn only when the temporary image includes the main image.
			this.BgVisible = this.@base.Canvas.TemporaryImage.IsIncludingMainImage;
		}
		else
		{
			this.TempDisplayRect = Rectangle.Empty;
			this.TempSrcRect = RectangleF.Empty;
			this.TempFlipH = false;
			this.TempFlipV = false;
			this.BgViewport = Rectangle.Empty;
			this.BgVisible = false;
		}

		// Enabled follows the visible area, so an enabled temporary image lying entirely outside
		// the view still reports false.
		this.Enabled = (this.TempDisplayRect.Width > 0 && this.TempDisplayRect.Height > 0);
	}

	private void localUpdate()
	{
		this.Update();
		EvLocalUpdated?.Invoke();
	}

	#endregion
}
