/*
 * Computes where to draw the repeating canvas background: a viewport clipped to the panel and a
 * destination rectangle for one pattern tile. Both are rebuilt from Base and the canvas-edit
 * settings on each Update, or on any watched setting change.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataBackground
{
	private CanvasPaintDataBase @base;

	private EditorSettings settings;

	private GeneralTextureProvider textures;

	public Rectangle Viewport { get; private set; }

	public RectangleF DstRect { get; private set; }

	public event Action EvLocalUpdated;

	public CanvasPaintDataBackground(CanvasPaintDataBase @base, ModelProvider models, ServiceProvider services)
	{
		this.@base = @base;
		settings = models.Settings;
		textures = services.Textures;
		settings.CanvasEdit.EvBackgroundPatternSizeChanged += localUpdate;
		settings.CanvasEdit.EvMatchBackgroundToGridChanged += localUpdate;
		settings.CanvasEdit.EvAutoSwitchOnGridVisibilityChanged += localUpdate;
		settings.CanvasEdit.EvIsZoomIgnoredChanged += localUpdate;
	}

	public void Update()
	{
		if (@base.Enabled && @base.Canvas != null)
		{
			int sizeX;
			int sizeY;
			bool match;
			// With auto-switching on, grid visibility alone decides whether the tile follows the
			// grid size; otherwise the match setting decides.
			if (settings.CanvasEdit.AutoSwitchOnGridVisibility)
			{
				match = @base.Canvas.GridVisible;
			}
			else
			{
				match = settings.CanvasEdit.MatchBackgroundToGrid;
			}
			if (match)
			{
				// A tile spans two cells each way, so an 8×8 grid gives a 16×16 tile in canvas
				// units. A flip on an axis shifts the tile by half, 8 units.
				sizeX = 2 * @base.Canvas.GridSize.Width;
				sizeY = 2 * @base.Canvas.GridSize.Height;
			}
			else
			{
				sizeX = 2 * settings.CanvasEdit.BackgroundPatternSize;
				sizeY = 2 * settings.CanvasEdit.BackgroundPatternSize;
			}
			int offsetX = (@base.FlipH ? (sizeX / 2) : 0);
			int offsetY = (@base.FlipV ? (sizeY / 2) : 0);
			Viewport = @base.ClippedDisplayRect;
			DstRect = @base.ConvertUnitFromCanvasToPanel(new Rectangle(offsetX, offsetY, sizeX, sizeY));
			// With zoom ignored, the tile keeps its converted position but its size is fixed in
			// panel pixels. Pattern size 4 at scale 3 gives 24×24 normally, but 8×8 here.
			if (!match && settings.CanvasEdit.IsZoomIgnored)
			{
				DstRect = new RectangleF(DstRect.X, DstRect.Y, 2 * settings.CanvasEdit.BackgroundPatternSize, 2 * settings.CanvasEdit.BackgroundPatternSize);
			}
		}
		else
		{
			Viewport = Rectangle.Empty;
			DstRect = Rectangle.Empty;
		}
	}

	private void localUpdate()
	{
		Update();
		this.EvLocalUpdated?.Invoke();
	}
}
