/*
 * Stores one piece of a marquee border as an array of points; ToString joins their text with
 * commas inside "{Block: ...}".
 */
namespace SpriteEditor
{
	internal struct MarqueeBorderBlock
	{
		public MarqueeBorderPoint[] Points => points;

		private MarqueeBorderPoint[] points;

		public MarqueeBorderBlock(MarqueeBorderPoint[] points)
		{
			this.points = points;
		}

		public override string ToString()
		{
			string result = "{Block: ";
			for (int i = 0; i < points.Length; i++)
				result += points[i].ToString() + (i < points.Length - 1 ? ", " : "");
			return result + "}";
		}
	}
}
