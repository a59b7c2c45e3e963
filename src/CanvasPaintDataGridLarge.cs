/*
 * Computes where the large, user-sized grid lines fall on the visible part of the canvas panel,
 * and the two-tone dashed style used to draw them. Update reads the canvas and the shared base
 * rects and fills the public fields, which a renderer reads directly. A change to the large-grid
 * opacity setting reruns Update and raises EvLocalUpdated.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataGridLarge
{
	public event Action EvLocalUpdated;

	public bool Visible;
	public int HorizontalStartY;
	public int HorizontalLeft;
	public int HorizontalRight;
	public int HorizontalGap;
	public int HorizontalCount;
	public int VerticalStartX;
	public int VerticalTop;
	public int VerticalBottom;
	public int VerticalGap;
	public int VerticalCount;

	public BrabeniaColor ColorA;
	public BrabeniaColor ColorB;
	public int DashLength;

	private readonly CanvasPaintDataBase @base;

	private readonly EditorSettings settings;

	public CanvasPaintDataGridLarge(CanvasPaintDataBase @base, ModelProvider models, ServiceProvider services)
	{
		this.@base = @base;
		settings = models.Settings;
		settings.CanvasEdit.EvGridLargeOpacityChanged += localUpdate;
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
		Rectangle displayRect = @base.DisplayRect;
		Rectangle clippedDisplayRect = @base.ClippedDisplayRect;
		float clippedSrcX = @base.ClippedSrcRect.X;
		float clippedSrcY = @base.ClippedSrcRect.Y;
		float clippedSrcW = @base.ClippedSrcRect.Width;
		float clippedSrcH = @base.ClippedSrcRect.Height;

		// Grid sizes below 1 are raised to 1 so the modulo and division steps below never divide
		// by zero.
		int gridW = Brabenia.Max(1, c.GridSize.Width);
		int gridH = Brabenia.Max(1, c.GridSize.Height);

		int gridStartX;
		int gridCountX;
		if (c.ViewFlipH)
		{
			// When flipped, the source right edge sits at the display left, so the first line lies
			// (srcX+srcW) mod gridW source pixels in, minus one display pixel; srcX 0, width 40,
			// grid 16 and scale 2 give 8*2-1 = 15.
			gridStartX = Brabenia.RoundI((clippedSrcX + clippedSrcW) % gridW * canvasScale) - 1;
			gridStartX += Brabenia.Max(0, clippedDisplayRect.X);
			gridCountX = 1 + (clippedDisplayRect.Right - gridStartX) / Brabenia.Max(1, Brabenia.RoundI(gridW * canvasScale));
		}
		else
		{
			// This is the distance from the clipped source left to the next grid boundary: srcX 5,
			// grid 16 and scale 2 give (16-5)%16*2 = 22, and the outer modulo turns an exact
			// boundary into 0. With display X 0 and Right 200, the count is 1 + 178/32 = 6 lines.
			gridStartX = Brabenia.RoundI(((gridW - clippedSrcX % gridW) % gridW) * canvasScale);
			gridStartX += Brabenia.Max(0, clippedDisplayRect.X);
			gridCountX = 1 + (clippedDisplayRect.Right - gridStartX) / Brabenia.Max(1, Brabenia.RoundI(gridW * canvasScale));
		}

		int gridStartY;
		int gridCountY;
		if (c.ViewFlipV)
		{
			gridStartY = Brabenia.RoundI((clippedSrcY + clippedSrcH) % gridH * canvasScale) - 1;
			gridStartY += Brabenia.Max(0, clippedDisplayRect.Y);
			gridCountY = 1 + (clippedDisplayRect.Bottom - gridStartY) / Brabenia.Max(1, Brabenia.RoundI(gridH * canvasScale));
		}
		else
		{
			gridStartY = Brabenia.RoundI(((gridH - clippedSrcY % gridH) % gridH) * canvasScale);
			gridStartY += Brabenia.Max(0, clippedDisplayRect.Y);
			gridCountY = 1 + (clippedDisplayRect.Bottom - gridStartY) / Brabenia.Max(1, Brabenia.RoundI(gridH * canvasScale));
		}

		Visible = c.GridVisible;
		HorizontalStartY = gridStartY;
		// Snaps the line start back to a multiple of 8 pixels measured from the unclipped display
		// edge, so the dash phase does not depend on clipping: display Left -13 and clipped Left 0
		// give 0 - 13%8 = -5.
		HorizontalLeft = clippedDisplayRect.Left - (clippedDisplayRect.Left - displayRect.Left) % 8;
		HorizontalRight = clippedDisplayRect.Right;
		HorizontalGap = Brabenia.RoundI(c.GridSize.Height * canvasScale);
		HorizontalCount = gridCountY;
		VerticalStartX = gridStartX;
		VerticalTop = clippedDisplayRect.Top - (clippedDisplayRect.Top - displayRect.Top) % 8;
		VerticalBottom = clippedDisplayRect.Bottom;
		VerticalGap = Brabenia.RoundI(c.GridSize.Width * canvasScale);
		VerticalCount = gridCountX;

		ColorA = BrabeniaColor.FromARGB((byte)Brabenia.RoundI(settings.CanvasEdit.GridLargeOpacity * 255f), 0, 0, 0);
		ColorB = BrabeniaColor.FromARGB((byte)Brabenia.RoundI(settings.CanvasEdit.GridLargeOpacity * 255f), 255, 255, 255);
		DashLength = 4;
	}

	private void localUpdate()
	{
		Update();
		EvLocalUpdated?.Invoke();
	}
}
