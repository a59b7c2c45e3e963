/*
 * Pairs a border point's pixel location with two side flags; ToString appends "Right" or "Left"
 * and "Bottom" or "Top", so a point with both flags true ends with "RightBottom".
 */
namespace SpriteEditor
{
	internal struct MarqueeBorderPoint
	{
		public int X => location.X;
		public int Y => location.Y;
		public Point Location => location;
		public bool IsRight => isRight;
		public bool IsBottom => isBottom;

		private Point location;
		private bool isRight;
		private bool isBottom;

		public MarqueeBorderPoint(Point location, bool isRight, bool isBottom)
		{
			this.location = location;
			this.isRight = isRight;
			this.isBottom = isBottom;
		}

		public override string ToString()
		{
			return location.ToString() + (isRight ? "Right" : "Left") + (isBottom ? "Bottom" : "Top");
		}
	}
}
