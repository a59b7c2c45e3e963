/*
 * Turns a view position, scale and flip flags into rectangles that map the slot's canvas onto the
 * panel, and converts rectangles between canvas and panel units. Update must run before either
 * conversion method, since both read the DisplayRect, Scale and flips it stores. With no canvas,
 * Update marks the object disabled and empties every rectangle.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class CanvasPaintDataBase
{
	public readonly ReadOnlyCanvasSlot Slot;

	public bool Enabled { get; private set; }

	public PointF ViewPosition { get; private set; }

	public float Scale { get; private set; }

	public bool FlipH { get; private set; }

	public bool FlipV { get; private set; }

	public Rectangle DisplayRect { get; private set; }

	public Rectangle SrcRect { get; private set; }

	public Rectangle ClippedDisplayRect { get; private set; }

	public RectangleF ClippedSrcRect { get; private set; }

	public Size PanelSize { get; private set; }

	public ICanvas Canvas => Slot.Canvas;

	public event Action EvLocalUpdated;

	public CanvasPaintDataBase(ReadOnlyCanvasSlot slot, ModelProvider models, ServiceProvider services)
	{
		Slot = slot;
	}

	public void Update(Size panelSize, PointF pos, float scale, bool flipH, bool flipV)
	{
		Enabled = Canvas != null;
		PanelSize = panelSize;
		ViewPosition = pos;
		Scale = scale;
		FlipH = flipH;
		FlipV = flipV;
		if (Canvas == null)
		{
			DisplayRect = Rectangle.Empty;
			SrcRect = Rectangle.Empty;
			ClippedDisplayRect = Rectangle.Empty;
			ClippedSrcRect = RectangleF.Empty;
		}
		else
		{
			int displayX, displayY;
			int displayWidth = Brabenia.RoundI(Canvas.Size.Width * Scale);
			int displayHeight = Brabenia.RoundI(Canvas.Size.Height * Scale);
			// ViewPosition is the canvas point placed at the panel center. For a panel of 800×600,
			// a canvas of 64×32, scale 4 and position (32,16), the result is a 256×128 rect at
			// (272,236). A flip measures the position from the right or bottom edge instead. The
			// halved panel size uses integer division.
			if (FlipH)
			{
				displayX = Brabenia.RoundI(PanelSize.Width / 2 + ViewPosition.X * Scale - displayWidth);
			}
			else
			{
				displayX = Brabenia.RoundI(PanelSize.Width / 2 - ViewPosition.X * Scale);
			}
			if (FlipV)
			{
				displayY = Brabenia.RoundI(PanelSize.Height / 2 + ViewPosition.Y * Scale - displayHeight);
			}
			else
			{
				displayY = Brabenia.RoundI(PanelSize.Height / 2 - ViewPosition.Y * Scale);
			}
			DisplayRect = new Rectangle(displayX, displayY, displayWidth, displayHeight);
			SrcRect = new Rectangle(0, 0, Canvas.Size.Width, Canvas.Size.Height);
			// If the canvas is wholly off the panel, the intersection is empty, and the clipped
			// source rectangle then has zero width and height.
			ClippedDisplayRect = Rectangle.Intersect(DisplayRect, new Rectangle(Point.Empty, PanelSize));
			ClippedSrcRect = ConvertUnitFromPanelToCanvas(ClippedDisplayRect);
		}
	}

	/// <summary>
	/// Results are rounded to whole panel pixels. Under a flip, the far edge is measured back from
	/// DisplayRect's far edge: canvas (0,0,8,8) at scale 4 with DisplayRect.Right 528 lands at x
	/// 496.
	/// </summary>
	public Rectangle ConvertUnitFromCanvasToPanel(Rectangle rect)
	{
		int x = ((!FlipH) ? Brabenia.RoundI(DisplayRect.X + rect.X * Scale) : Brabenia.RoundI(DisplayRect.Right - rect.Right * Scale));
		int y = ((!FlipV) ? Brabenia.RoundI(DisplayRect.Y + rect.Y * Scale) : Brabenia.RoundI(DisplayRect.Bottom - rect.Bottom * Scale));
		int width = Brabenia.RoundI(rect.Width * Scale);
		int height = Brabenia.RoundI(rect.Height * Scale);
		return new Rectangle(x, y, width, height);
	}

	public RectangleF ConvertUnitFromPanelToCanvas(Rectangle rect)
	{
		// This is the inverse of the panel mapping, kept in fractions. Under a flip, distance is
		// taken from DisplayRect's right or bottom edge to the rectangle's matching edge.
		float x = ((!FlipH) ? ((float)(rect.X - DisplayRect.X) / Scale) : ((float)(DisplayRect.Right - rect.Right) / Scale));
		float y = ((!FlipV) ? ((float)(rect.Y - DisplayRect.Y) / Scale) : ((float)(DisplayRect.Bottom - rect.Bottom) / Scale));
		float width = (float)rect.Width / Scale;
		float height = (float)rect.Height / Scale;
		return new RectangleF(x, y, width, height);
	}
}
