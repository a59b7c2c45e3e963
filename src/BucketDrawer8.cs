/*
 * Scanline flood fill over an 8-bit indexed pixel array, built the same way as the 32-bit version
 * but comparing single bytes. Each object is a horizontal run on row Y. Scan grows it left and
 * right while pixels equal the target byte, creates runs for the matching stretches on the rows
 * above and below, and links them after the given tail through NextBL. When Scan returns,
 * LeftX..RightX holds the full run on row Y and the return value is the new tail; the pixels
 * themselves are never written.
 */
namespace SpriteEditor
{
	class BucketDrawer8
	{
		/// <summary>
		/// Seed run: a one-pixel span whose Scan checks both the row above and the row below.
		/// </summary>
		static public BucketDrawer8 CreateStart(int x, int y)
		{
			return new BucketDrawer8
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterUp = true,
				EnableCenterDown = true
			};
		}

		/// <summary>
		/// Child found above its parent. Only the row further up is checked across the start span,
		/// since the row below it lies in the parent's run.
		/// </summary>
		static public BucketDrawer8 CreateUp(int x, int y)
		{
			return new BucketDrawer8
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterUp = true,
			};
		}

		/// <summary>
		/// Child found below its parent. Only the row further down is checked across the start
		/// span.
		/// </summary>
		static public BucketDrawer8 CreateDown(int x, int y)
		{
			return new BucketDrawer8
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterDown = true,
			};
		}

		/// <summary>
		/// LeftX and RightX form an inclusive span on row Y that Scan widens in place.
		/// </summary>
		public int LeftX;
		public int RightX;
		public int Y;
		/// <summary>
		/// Set on an end that Scan must not widen past.
		/// </summary>
		public bool LeftIsEnd;
		public bool RightIsEnd;

		/// <summary>
		/// Child runs currently open at the left or right end, one per neighbor row; null when none
		/// is open.
		/// </summary>
		public BucketDrawer8 LeftUpBL;
		public BucketDrawer8 LeftDownBL;
		public BucketDrawer8 RightUpBL;
		public BucketDrawer8 RightDownBL;
		/// <summary>
		/// Select which neighbor rows are checked across the starting span.
		/// </summary>
		public bool EnableCenterUp;
		public bool EnableCenterDown;
		/// <summary>
		/// Next run in the caller's list; new runs go after the tail given to Scan.
		/// </summary>
		public BucketDrawer8 NextBL;

		/// <summary>
		/// Row-major bytes of the bitmap, indexed y*width+x, cached by Scan so its helpers need no
		/// parameters.
		/// </summary>
		private byte[] pixels;
		private int width, height;
		private int baseAddress; // Y * Width
		private byte targetColor;

		/// <summary>
		/// Prints the four child links recursively but not NextBL, so a child shared by two links
		/// appears twice.
		/// </summary>
		public override string ToString()
		{
			string str = "";

			str += "{";
			str += "LeftX:" + LeftX.ToString() + ", ";
			str += "RightX:" + RightX.ToString() + ", ";
			str += "Y:" + Y.ToString() + ", ";
			str += "LeftIsEnd:" + LeftIsEnd.ToString() + ", ";
			str += "RightIsEnd:" + RightIsEnd.ToString() + ", ";
			str += "LeftUpBL:" + LeftUpBL?.ToString() + ", ";
			str += "LeftDownBL:" + LeftDownBL?.ToString() + ", ";
			str += "RightUpBL:" + RightUpBL?.ToString() + ", ";
			str += "RightDownBL:" + RightDownBL?.ToString() + ", ";
			str += "EnableCenterUp:" + EnableCenterUp.ToString() + ", ";
			str += "EnableCenterDown:" + EnableCenterDown.ToString();
			str += "}";

			return str;
		}

		/// <summary>
		/// 目標色は始点のPixel色
		/// </summary>
		public BucketDrawer8 Scan(PrimitiveBitmap8 pb, byte targetColor, BucketDrawer8 endBL)
		{
			// endBL must be the list tail. Every helper appends after it and returns the new tail.
			this.pixels = pb.Pixels;
			this.width = pb.Width;
			this.height = pb.Height;
			this.baseAddress = this.Y * this.width;
			this.targetColor = targetColor;

			// Center checks run only when the neighbor row exists. Both flags come only from
			// CreateStart.
			if (this.EnableCenterUp && this.Y > 0)
			{
				if (this.EnableCenterDown && this.Y < this.height - 1)
				{
					endBL = this.scanCenterUpAndDown(endBL);
				}
				else
				{
					endBL = this.scanCenterUp(endBL);
				}
			}
			else if (this.EnableCenterDown && this.Y < this.height - 1)
			{
				endBL = this.scanCenterDown(endBL);
			}

			// The helper for each side depends on whether the rows above and below exist.
			if (!this.LeftIsEnd)
			{
				if (this.Y > 0)
				{
					if (this.Y < this.height - 1)
					{
						endBL = this.scanLeftUpAndDown(endBL);
					}
					else
					{
						endBL = this.scanLeftUp(endBL);
					}
				}
				else if (this.Y < this.height - 1)
				{
					endBL = this.scanLeftDown(endBL);
				}
				else
				{
					endBL = this.scanLeft(endBL);
				}
			}

			if (!this.RightIsEnd)
			{
				if (this.Y > 0)
				{
					if (this.Y < this.height - 1)
					{
						endBL = this.scanRightUpAndDown(endBL);
					}
					else
					{
						endBL = this.scanRightUp(endBL);
					}
				}
				else if (this.Y < this.height - 1)
				{
					endBL = this.scanRightDown(endBL);
				}
				else
				{
					endBL = this.scanRight(endBL);
				}
			}

			return endBL;
		}

		/// <summary>
		/// Checks only column LeftX, which is enough for a one-pixel seed. Each match becomes one
		/// child stored as both the left and right child of its row, so widening in either
		/// direction keeps extending that one child.
		/// </summary>
		private BucketDrawer8 scanCenterUpAndDown(BucketDrawer8 endBL)
		{
			BucketDrawer8? cbl1 = null, cbl2 = null;
			if (this.pixels[this.baseAddress + this.LeftX - this.width] == this.targetColor)
			{
				cbl1 = CreateUp(this.LeftX, this.Y - 1);
				endBL.NextBL = cbl1;
				endBL = cbl1;
				this.LeftUpBL = cbl1;
			}
			if (this.pixels[this.baseAddress + this.LeftX + this.width] == this.targetColor)
			{
				cbl2 = CreateDown(this.LeftX, this.Y + 1);
				endBL.NextBL = cbl2;
				endBL = cbl2;
				this.LeftDownBL = cbl2;
			}
			this.RightUpBL = cbl1;
			this.RightDownBL = cbl2;

			return endBL;
		}

		/// <summary>
		/// Breaks the row above the span into one child per matching stretch. Example over x=0..4
		/// with the pixels above being miss, match, match, miss, match: a run starts at 1 with
		/// LeftIsEnd and closes at 2 with RightIsEnd; then a run starts at 4 with LeftIsEnd, stays
		/// open, and becomes RightUpBL with RightX=4.
		/// </summary>
		private BucketDrawer8 scanCenterUp(BucketDrawer8 endBL)
		{
			BucketDrawer8? cbl = null;
			// A child touching LeftX stays open on its left as LeftUpBL so left widening can
			// extend it.
			if (this.pixels[this.baseAddress + this.LeftX - this.width] == this.targetColor)
			{
				cbl = CreateUp(this.LeftX, this.Y - 1);
				endBL.NextBL = cbl;
				endBL = cbl;
				this.LeftUpBL = cbl;
			}
			for (int x = this.LeftX + 1; x <= this.RightX; x++)
			{
				if (this.pixels[this.baseAddress + x - this.width] == this.targetColor)
				{
					if (cbl == null)
					{
						cbl = CreateUp(x, this.Y - 1);
						cbl.LeftIsEnd = true;
						endBL.NextBL = cbl;
						endBL = cbl;
					}
				}
				else
				{
					// A miss ends the open stretch at the previous column.
					if (cbl != null)
					{
						cbl.RightX = x - 1;
						cbl.RightIsEnd = true;
						cbl = null;
					}
				}
			}
			// The last stretch reaches RightX and is left open for right widening.
			if (cbl != null)
			{
				cbl.RightX = this.RightX;
				this.RightUpBL = cbl;
			}

			return endBL;
		}
		
		
		/// <summary>
		/// The scanCenterUp split applied to the row below.
		/// </summary>
		private BucketDrawer8 scanCenterDown(BucketDrawer8 endBL)
		{
			BucketDrawer8? cbl = null;
			if (this.pixels[this.baseAddress + this.LeftX + this.width] == this.targetColor)
			{
				cbl = CreateDown(this.LeftX, this.Y + 1);
				endBL.NextBL = cbl;
				endBL = cbl;
				this.LeftDownBL = cbl;
			}
			int x;
			for (x = this.LeftX + 1; x <= this.RightX; x++)
			{
				if (this.pixels[this.baseAddress + x + this.width] == this.targetColor)
				{
					if (cbl == null)
					{
						cbl = CreateDown(x, this.Y + 1);
						cbl.LeftIsEnd = true;
						endBL.NextBL = cbl;
						endBL = cbl;
					}
				}
				else
				{
					if (cbl != null)
					{
						cbl.RightX = x - 1;
						cbl.RightIsEnd = true;
						cbl = null;
					}
				}
			}
			if (cbl != null)
			{
				// After the loop x equals RightX+1, so this is RightX.
				cbl.RightX = x - 1;
				this.RightDownBL = cbl;
			}

			return endBL;
		}

		/// <summary>
		/// Steps LeftX leftward while row Y matches. At each new column, a miss above or below
		/// closes that row's open child with LeftX one column to the right. A match with no open
		/// child starts a new child here.
		/// </summary>
		private BucketDrawer8 scanLeftUpAndDown(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.LeftX--;
				// The LeftX < 0 test comes first so no negative index is read. The step back
				// restores the last matching column, which open children take as their left edge
				// while staying open.
				if (this.LeftX < 0 || this.pixels[this.baseAddress + this.LeftX] != this.targetColor)
				{
					this.LeftX++;
					if (this.LeftUpBL != null)
					{
						this.LeftUpBL.LeftX = this.LeftX;
					}
					if (this.LeftDownBL != null)
					{
						this.LeftDownBL.LeftX = this.LeftX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.LeftX - this.width] != this.targetColor)
					{
						if (this.LeftUpBL != null)
						{
							this.LeftUpBL.LeftX = this.LeftX + 1;
							this.LeftUpBL.LeftIsEnd = true;
							this.LeftUpBL = null;
						}
					}
					else
					{
						if (this.LeftUpBL == null)
						{
							// RightIsEnd keeps this child's own Scan widening only to the left.
							this.LeftUpBL = CreateUp(this.LeftX, this.Y - 1);
							this.LeftUpBL.RightIsEnd = true;
							endBL.NextBL = this.LeftUpBL;
							endBL = this.LeftUpBL;
						}
					}
					if (this.pixels[this.baseAddress + this.LeftX + this.width] != this.targetColor)
					{
						if (this.LeftDownBL != null)
						{
							this.LeftDownBL.LeftX = this.LeftX + 1;
							this.LeftDownBL.LeftIsEnd = true;
							this.LeftDownBL = null;
						}
					}
					else
					{
						if (this.LeftDownBL == null)
						{
							this.LeftDownBL = CreateDown(this.LeftX, this.Y + 1);
							this.LeftDownBL.RightIsEnd = true;
							endBL.NextBL = this.LeftDownBL;
							endBL = this.LeftDownBL;
						}
					}
				}
			}

			return endBL;
		}

		/// <summary>
		/// Used when Y is the bottom row: tracks only the row above.
		/// </summary>
		private BucketDrawer8 scanLeftUp(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.LeftX--;
				if (this.LeftX < 0 || this.pixels[this.baseAddress + this.LeftX] != this.targetColor)
				{
					this.LeftX++;
					if (this.LeftUpBL != null)
					{
						this.LeftUpBL.LeftX = this.LeftX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.LeftX - this.width] != this.targetColor)
					{
						if (this.LeftUpBL != null)
						{
							this.LeftUpBL.LeftX = this.LeftX + 1;
							this.LeftUpBL.LeftIsEnd = true;
							this.LeftUpBL = null;
						}
					}
					else
					{
						if (this.LeftUpBL == null)
						{
							this.LeftUpBL = CreateUp(this.LeftX, this.Y - 1);
							this.LeftUpBL.RightIsEnd = true;
							endBL.NextBL = this.LeftUpBL;
							endBL = this.LeftUpBL;
						}
					}
				}
			}
			return endBL;
		}

		/// <summary>
		/// Used when Y is the top row: tracks only the row below.
		/// </summary>
		private BucketDrawer8 scanLeftDown(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.LeftX--;
				if (this.LeftX < 0 || this.pixels[this.baseAddress + this.LeftX] != this.targetColor)
				{
					this.LeftX++;
					if (this.LeftDownBL != null)
					{
						this.LeftDownBL.LeftX = this.LeftX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.LeftX + this.width] != this.targetColor)
					{
						if (this.LeftDownBL != null)
						{
							this.LeftDownBL.LeftX = this.LeftX + 1;
							this.LeftDownBL.LeftIsEnd = true;
							this.LeftDownBL = null;
						}
					}
					else
					{
						if (this.LeftDownBL == null)
						{
							this.LeftDownBL = CreateDown(this.LeftX, this.Y + 1);
							this.LeftDownBL.RightIsEnd = true;
							endBL.NextBL = this.LeftDownBL;
							endBL = this.LeftDownBL;
						}
					}
				}
			}
			return endBL;
		}

		/// <summary>
		/// Used for a one-row bitmap: only LeftX is widened.
		/// </summary>
		private BucketDrawer8 scanLeft(BucketDrawer8 endBL)
		{
			do
			{
				this.LeftX--;
			} while (this.LeftX >= 0 && this.pixels[this.baseAddress + this.LeftX] == this.targetColor);
			this.LeftX++;
			if (this.LeftDownBL != null)
			{
				this.LeftDownBL.LeftX = this.LeftX;
			}

			return endBL;
		}

		/// <summary>
		/// Mirror of scanLeftUpAndDown moving RightX rightward. New children get LeftIsEnd, and
		/// closed ones end at RightX-1.
		/// </summary>
		private BucketDrawer8 scanRightUpAndDown(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.RightX++;
				// The width test comes first so the read stays inside the row.
				if (this.RightX >= this.width || this.pixels[this.baseAddress + this.RightX] != this.targetColor)
				{
					this.RightX--;
					if (this.RightUpBL != null)
					{
						this.RightUpBL.RightX = this.RightX;
					}
					if (this.RightDownBL != null)
					{
						this.RightDownBL.RightX = this.RightX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.RightX - this.width] != this.targetColor)
					{
						if (this.RightUpBL != null)
						{
							this.RightUpBL.RightX = this.RightX - 1;
							this.RightUpBL.RightIsEnd = true;
							this.RightUpBL = null;
						}
					}
					else
					{
						if (this.RightUpBL == null)
						{
							this.RightUpBL = CreateUp(this.RightX, this.Y - 1);
							this.RightUpBL.LeftIsEnd = true;
							endBL.NextBL = this.RightUpBL;
							endBL = this.RightUpBL;
						}
					}
					if (this.pixels[this.baseAddress + this.RightX + this.width] != this.targetColor)
					{
						if (this.RightDownBL != null)
						{
							this.RightDownBL.RightX = this.RightX - 1;
							this.RightDownBL.RightIsEnd = true;
							this.RightDownBL = null;
						}
					}
					else
					{
						if (this.RightDownBL == null)
						{
							this.RightDownBL = CreateDown(this.RightX, this.Y + 1);
							this.RightDownBL.LeftIsEnd = true;
							endBL.NextBL = this.RightDownBL;
							endBL = this.RightDownBL;
						}
					}
				}
			}

			return endBL;
		}

		/// <summary>
		/// Bottom-row mirror tracking only the row above.
		/// </summary>
		private BucketDrawer8 scanRightUp(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.RightX++;
				if (this.RightX >= this.width || this.pixels[this.baseAddress + this.RightX] != this.targetColor)
				{
					this.RightX--;
					if (this.RightUpBL != null)
					{
						this.RightUpBL.RightX = this.RightX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.RightX - this.width] != this.targetColor)
					{
						if (this.RightUpBL != null)
						{
							this.RightUpBL.RightX = this.RightX - 1;
							this.RightUpBL.RightIsEnd = true;
							this.RightUpBL = null;
						}
					}
					else
					{
						if (this.RightUpBL == null)
						{
							this.RightUpBL = CreateUp(this.RightX, this.Y - 1);
							this.RightUpBL.LeftIsEnd = true;
							endBL.NextBL = this.RightUpBL;
							endBL = this.RightUpBL;
						}
					}
				}
			}

			return endBL;
		}

		/// <summary>
		/// Top-row mirror tracking only the row below.
		/// </summary>
		private BucketDrawer8 scanRightDown(BucketDrawer8 endBL)
		{
			while (true)
			{
				this.RightX++;
				if (this.RightX >= this.width || this.pixels[this.baseAddress + this.RightX] != this.targetColor)
				{
					this.RightX--;
					if (this.RightDownBL != null)
					{
						this.RightDownBL.RightX = this.RightX;
					}
					break;
				}
				else
				{
					if (this.pixels[this.baseAddress + this.RightX + this.width] != this.targetColor)
					{
						if (this.RightDownBL != null)
						{
							this.RightDownBL.RightX = this.RightX - 1;
							this.RightDownBL.RightIsEnd = true;
							this.RightDownBL = null;
						}
					}
					else
					{
						if (this.RightDownBL == null)
						{
							this.RightDownBL = CreateDown(this.RightX, this.Y + 1);
							this.RightDownBL.LeftIsEnd = true;
							endBL.NextBL = this.RightDownBL;
							endBL = this.RightDownBL;
						}
					}
				}
			}

			return endBL;
		}

		/// <summary>
		/// One-row mirror of scanLeft.
		/// </summary>
		private BucketDrawer8 scanRight(BucketDrawer8 endBL)
		{
			do
			{
				this.RightX++;
			} while (this.RightX < this.width && this.pixels[this.baseAddress + this.RightX] == this.targetColor);
			this.RightX--;
			if (this.RightDownBL != null)
			{
				this.RightDownBL.RightX = this.RightX;
			}
			return endBL;
		}
	}
}
