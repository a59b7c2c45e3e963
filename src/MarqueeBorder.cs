/*
 * Holds the outline of a marquee selection as an array of blocks, each one a sequence of border
 * points; IsEmpty is true when there are no blocks. ToString lists the blocks, separated by
 * commas, inside "[Border: ...]".
 */
using System.Numerics;

namespace SpriteEditor
{
	/// <summary>
	/// Light for marking of selected range
	/// </summary>
	internal struct MarqueeBorder
	{
		public bool IsEmpty => blocks.Length == 0;
		public MarqueeBorderBlock[] Blocks => blocks;

		private MarqueeBorderBlock[] blocks;

		public MarqueeBorder()
		{
			blocks = Array.Empty<MarqueeBorderBlock>();
		}

		public MarqueeBorder(MarqueeBorderBlock[] blocks)
		{
			this.blocks = blocks;
		}

		public override string ToString()
		{
			string result = "[Border: ";
			for (int i = 0; i < blocks.Length; i++)
				result += blocks[i].ToString() + (i < blocks.Length - 1 ? ", " : "");
			return result + "]";
		}
	}
}
