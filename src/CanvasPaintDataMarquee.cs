/*
 * Turns the canvas marquee border into display-space polylines plus an anchor point, used to draw
 * the selection outline. Points are scaled and mirrored relative to an origin, and Location places
 * that origin on the panel, so a translation only needs a new Location while a border change
 * rebuilds both. Both slot handlers end by raising EvLocalUpdated.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataMarquee
{
	public bool Enabled => Points.Length != 0;
	public PointF Location { get; private set; }
	public bool IsBackward { get; private set; }
	public PointF[][] Points { get; private set; } = Array.Empty<PointF[]>();
	public event Action EvLocalUpdated;

	private readonly CanvasPaintDataBase @base;

	public CanvasPaintDataMarquee(CanvasPaintDataBase @base)
	{
		this.@base = @base;

		@base.Slot.EvMarqueeBorderUpdated += new(update);
		@base.Slot.EvMarqueeTranslated += new(updateLocation);
	}

	public void Update()
	{
		if (@base.Canvas != null && @base.Canvas.Marquee.Enabled)
		{
			setPoints();
			setLocation();
			// A single mirror reverses the direction in which the border is traced; flipping both
			// axes restores it.
			IsBackward = (@base.Canvas.ViewFlipH != @base.Canvas.ViewFlipV);
		}
		else
		{
			Points = Array.Empty<PointF[]>();
			Location = Point.Empty;
			IsBackward = false;
		}
	}

	private void update()
	{
		Update();
		EvLocalUpdated?.Invoke();
	}

	public void updateLocation()
	{
		if (@base.Canvas != null && @base.Canvas.Marquee.Enabled)
		{
			this.setLocation();
		}
		else
		{
			Points = Array.Empty<PointF[]>();
			Location = Point.Empty;
			IsBackward = false;
		}

		EvLocalUpdated?.Invoke();
	}

	private void setPoints()
	{
		if (@base.Canvas == null) throw new();

		ICanvas c = @base.Canvas;
		MarqueeBorder b = c.Marquee.Border;
		float canvasScale = c.ViewScale;
		// Right and bottom edges move to the last display pixel of their source pixel: at scale 4,
		// X 3 marked IsRight gives 12 + 3 = 15.
		float extraPadding = canvasScale - 1;

		PointF[][] o = new PointF[b.Blocks.Length][];

		for (int i = 0; i < o.Length; i++)
		{
			o[i] = new PointF[b.Blocks[i].Points.Length];

			for (int j = 0; j < o[i].Length; j++)
			{
				float x = b.Blocks[i].Points[j].X * canvasScale + (b.Blocks[i].Points[j].IsRight ? extraPadding : 0);
				float y = b.Blocks[i].Points[j].Y * canvasScale + (b.Blocks[i].Points[j].IsBottom ? extraPadding : 0);

				o[i][j] = new PointF(c.ViewFlipH ? -1 * x : x, c.ViewFlipV ? -1 * y : y);
			}
		}

		Points = o;
	}

	private void setLocation()
	{
		if (@base.Canvas == null) throw new();

		ICanvas c = @base.Canvas;

		float x;
		if (c.ViewFlipH)
		{
			// When mirrored, the offset is measured back from the right edge: Right 300, location
			// X 10 and scale 4 give 260.
			x = @base.DisplayRect.Right - c.Marquee.Location.X * @base.Scale;
		}
		else
		{
			x = @base.DisplayRect.X + c.Marquee.Location.X * @base.Scale;
		}

		float y;
		if (@base.Canvas.ViewFlipV)
		{
			y = @base.DisplayRect.Bottom - c.Marquee.Location.Y * @base.Scale;
		}
		else
		{
			y = @base.DisplayRect.Y + c.Marquee.Location.Y * @base.Scale;
		}

		Location = new(x, y);
	}
}
