/*
 * Computes the placement and colour of the grid that outlines each canvas pixel on the visible
 * panel area. Update fills the public fields from the canvas scale, the flips and the shared base
 * rects. The visibility-mode setting decides how strongly the grid fades in with zoom; changing
 * that setting reruns Update and raises EvLocalUpdated.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataGridSmall
{
	public event Action EvLocalUpdated;

	public bool Visible;
	public float Gap;
	public int HorizontalStartY;
	public int HorizontalLeft;
	public int HorizontalRight;
	public int HorizontalCount;
	public int VerticalStartX;
	public int VerticalTop;
	public int VerticalBottom;
	public int VerticalCount;
	public BrabeniaColor Color;

	private readonly CanvasPaintDataBase @base;

	private readonly EditorSettings settings;

	public CanvasPaintDataGridSmall(CanvasPaintDataBase @base, ModelProvider models, ServiceProvider services)
	{
		this.@base = @base;
		settings = models.Settings;
		settings.CanvasEdit.EvGridSmallVisibilityModeChanged += localUpdate;
	}

	public void Update()
	{
		if (@base.Canvas != null)
		{
			setData(@base.Canvas);
		}
		else
		{
			Visible = false;
		}
	}

	public void setData(ICanvas c)
	{
		float canvasScale = c.ViewScale;
		float transparancy = 0f;
		Rectangle displayRect = @base.DisplayRect;
		Rectangle clippedDisplayRect = @base.ClippedDisplayRect;
		float clippedSrcX = @base.ClippedSrcRect.X;
		float clippedSrcY = @base.ClippedSrcRect.Y;
		float clippedSrcW = @base.ClippedSrcRect.Width;
		float clippedSrcH = @base.ClippedSrcRect.Height;

		int gridW = Brabenia.Max(1, c.GridSize.Width);
		int gridH = Brabenia.Max(1, c.GridSize.Height);

		int gridStartX;
		if (c.ViewFlipH)
		{
			gridStartX = Brabenia.RoundI((clippedSrcX + clippedSrcW) % 1f * canvasScale) - 1;
			gridStartX += Brabenia.Max(0, clippedDisplayRect.X);
		}
		else
		{
			// This is the offset to the first pixel boundary: srcX 3.25 at scale 8 gives
			// (1-0.25)%1*8 = 6 display pixels, and a whole srcX gives 0.
			gridStartX = Brabenia.RoundI(((1f - clippedSrcX % 1f) % 1f) * canvasScale);
			gridStartX += Brabenia.Max(0, clippedDisplayRect.X);
		}

		int gridStartY;
		if (c.ViewFlipV)
		{
			gridStartY = Brabenia.RoundI((clippedSrcY + clippedSrcH) % 1f * canvasScale) - 1;
			gridStartY += Brabenia.Max(0, clippedDisplayRect.Y);
		}
		else
		{
			gridStartY = Brabenia.RoundI(((1f - clippedSrcY % 1f) % 1f) * canvasScale);
			gridStartY += Brabenia.Max(0, clippedDisplayRect.Y);
		}

		// Opacity rises with zoom: Shown0 reaches full at scale 48, Shown1 at scale 28, and Shown2
		// is full at any scale. Any other mode leaves 0 and hides the grid.
		if (settings.CanvasEdit.GridSmallVisibilityMode == GridSmallVisibilityMode.Shown0)
		{
			transparancy = Brabenia.Clamp(canvasScale / 48f, 0f, 1f);
		}
		else if (settings.CanvasEdit.GridSmallVisibilityMode == GridSmallVisibilityMode.Shown1)
		{
			transparancy = Brabenia.Clamp(canvasScale / 28f, 0f, 1f);
		}
		else if (settings.CanvasEdit.GridSmallVisibilityMode == GridSmallVisibilityMode.Shown2)
		{
			transparancy = 1f;
		}

		// The grid is hidden below scale 5 whatever the mode, and whenever opacity is under 0.1;
		// Shown0 at scale 5 gives 5/48, about 0.104, so it is just visible.
		Visible = canvasScale >= 5f && transparancy >= 0.1f;
		Gap = canvasScale;
		HorizontalStartY = gridStartY;
		HorizontalLeft = clippedDisplayRect.Left;
		HorizontalRight = clippedDisplayRect.Right;
		// The line count covers the clipped height rounded up: height 100 at scale 8 gives 12.5,
		// so 13 lines.
		HorizontalCount = Brabenia.Ceiling(clippedDisplayRect.Height / canvasScale);
		VerticalStartX = gridStartX;
		VerticalTop = clippedDisplayRect.Top;
		VerticalBottom = clippedDisplayRect.Bottom;
		VerticalCount = Brabenia.Ceiling(clippedDisplayRect.Width / canvasScale);
		Color = BrabeniaColor.FromARGB((byte)Brabenia.RoundI(transparancy * 255f), 192, 192, 192);
	}

	private void localUpdate()
	{
		Update();
		EvLocalUpdated?.Invoke();
	}
}
