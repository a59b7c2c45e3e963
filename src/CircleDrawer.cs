/*
 * Describes a filled circle as left and right pixel columns for each row, centered on Axis, for a
 * given diameter. CalcAll fills both arrays with one entry per row, starting at GetTopY(). Shift
 * keeps the arrays in step with Axis, and GetRightAngleEdge picks a boundary point from them.
 */
using System;
using System.Drawing;

namespace SpriteEditor
{
	class CircleDrawer
	{
		public Point Axis;
		private int diameter;
		private int width, height;
		private int[] lefts, rights;

		public CircleDrawer(Point axis, int diameter)
		{
			this.Axis = axis;
			this.diameter = diameter;

			this.lefts = new int[diameter];
			this.rights = new int[diameter];
			this.CalcAll();
		}

		/// <summary>
		/// Works in doubled units so even diameters, whose center falls between pixels, need no
		/// fractions: rige and yPos are twice the horizontal and vertical offsets, and a row fits
		/// while rige²+yPos² &lt;= diameter². Rows go from the middle outward, so rige only shrinks
		/// and is never reset. For d=4 the rows are X-1..X, X-2..X+1, X-2..X+1, X-1..X.
		/// </summary>
		public void CalcAll()
		{
			int rad = this.diameter / 2;
			int evenOffset = ((this.diameter & 1) ^ 1);
			int rad2 = this.diameter * this.diameter;
			int rige = this.diameter - 1;

			for (int loopY = 0, yPos; loopY <= rad; loopY++)
			{
				yPos = loopY * 2 + evenOffset;
				for (; rige >= 0; rige -= 2)
				{
					if (rige * rige + yPos * yPos <= rad2)
					{
						this.lefts[rad - yPos / 2 - evenOffset] = this.Axis.X - rige / 2 - evenOffset;
						this.rights[rad - yPos / 2 - evenOffset] = this.Axis.X + rige / 2;
						this.lefts[rad + yPos / 2] = this.Axis.X - rige / 2 - evenOffset;
						this.rights[rad + yPos / 2] = this.Axis.X + rige / 2;
						break;
					}
				}
			}
		}

		public int[] GetLefts()
		{
			return this.lefts;
		}

		public int[] GetRights()
		{
			return this.rights;
		}

		public int GetTopY()
		{
			return this.Axis.Y - this.diameter / 2;
		}

		public void Shift(Point vector)
		{
			this.Axis = new Point(this.Axis.X + vector.X, this.Axis.Y + vector.Y);
			for (int i = 0; i < this.lefts.Length; i++)
			{
				this.lefts[i] += vector.X;
				this.rights[i] += vector.X;
			}
		}

		/// <summary>
		/// angle の方向に一直線に進んだとき、最初に Circle に当たる位置を算出する。
		/// </summary>
		public Point GetRightAngleEdge(Point angle, bool counterclockwise)
		{
			var anglev = new System.Numerics.Vector2(angle.X, angle.Y);
			System.Numerics.Vector2 start;
			if ((this.diameter & 1) == 1)
			{
				start = new System.Numerics.Vector2(this.Axis.X, this.Axis.Y);
			}
			else
			{
				start = new System.Numerics.Vector2(this.Axis.X - 0.5f, this.Axis.Y - 0.5f);
			}

			// isNeg picks the side array. isAbove limits the rows to the first half (false) or to
			// the rows past the middle (true).
			var isNeg = (angle.Y < 0) ^ counterclockwise;
			var isAbove = (angle.X > 0) ^ counterclockwise;
			int[] poses;
			if (isNeg)
			{
				poses = this.rights;
			}
			else
			{
				poses = this.lefts;
			}

			int bestPosi = poses.Length / 2;
			float bestLen = 0;

			float ay = this.GetTopY() - start.Y;
			for (int i = 0; i < poses.Length; i++)
			{
				if (isAbove ^ (i <= poses.Length / 2))
				{
					var vec = new System.Numerics.Vector2(poses[i] - start.X, ay);
					var dot = System.Numerics.Vector2.Dot(anglev, vec);
					var anglevLen = anglev.Length();
					var vecLen = vec.Length();
					// sin(acos(cos θ))·|vec| is the distance of the row's edge pixel from the line
					// through the center along angle. The farthest row wins, and the result is an
					// offset from Axis.
					var y = System.MathF.Sin(System.MathF.Acos(dot / (anglevLen * vecLen))) * vecLen;

					if (y > bestLen)
					{
						bestPosi = i;
						bestLen = y;
					}
				}
				ay++;
			}

			return new Point(poses[bestPosi] - this.Axis.X, this.GetTopY() + bestPosi - this.Axis.Y);
		}
	}
}
