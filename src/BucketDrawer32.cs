/*
 * Scanline flood fill over a 32-bit pixel array, with one object per horizontal run of matching
 * pixels. A run starts as a known span on row Y. Scan widens that span left and right across
 * pixels equal to the target color. While it does so, it creates runs for the matching stretches
 * on the rows above and below and appends each one to a singly linked list through NextBL,
 * returning the new tail. Scan only reads pixels, and it leaves LeftX..RightX as the whole run it
 * found on row Y.
 */
namespace SpriteEditor
{
	class BucketDrawer32
	{
		/// <summary>
		/// Seed run for the start pixel: a one-pixel span that checks both neighbor rows.
		/// </summary>
		static public BucketDrawer32 CreateStart(int x, int y)
		{
			return new BucketDrawer32
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterUp = true,
				EnableCenterDown = true
			};
		}
		
		/// <summary>
		/// Run found above its parent. Across its start span only the row further up is checked,
		/// because the row below is the parent's own run. Widened parts check both rows in Scan.
		/// </summary>
		static public BucketDrawer32 CreateUp(int x, int y)
		{
			return new BucketDrawer32
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterUp = true,
			};
		}
		
		/// <summary>
		/// Run found below its parent. Across its start span only the row further down is checked.
		/// </summary>
		static public BucketDrawer32 CreateDown(int x, int y)
		{
			return new BucketDrawer32
			{
				LeftX = x,
				RightX = x,
				Y = y,
				EnableCenterDown = true,
			};
		}

		/// <summary>
		/// Inclusive column range on row Y; Scan widens it in place.
		/// </summary>
		public int LeftX, RightX, Y;
		/// <summary>
		/// When set, Scan does not widen the run past that end.
		/// </summary>
		public bool LeftIsEnd, RightIsEnd;

		/// <summary>
		/// Open child runs on the rows above and below that touch the current left or right end.
		/// The scans extend or close them as the ends move, and null means no run is open there.
		/// </summary>
		public BucketDrawer32 LeftUpBL, LeftDownBL, RightUpBL, RightDownBL;
		/// <summary>
		/// Choose which neighbor rows Scan checks across the span the run starts with.
		/// </summary>
		public bool EnableCenterUp, EnableCenterDown;
		/// <summary>
		/// Link to the next run in the caller's list; new runs are appended after the tail passed
		/// to Scan.
		/// </summary>
		public BucketDrawer32 NextBL;

		/// <summary>
		/// Row-major pixels of the bitmap being scanned, indexed y*width+x, cached by Scan for its
		/// helpers.
		/// </summary>
		private int[] pixels;
		private int width, height;
		private int baseAddress; // Y * width
		/// <summary>
		/// A pixel joins the fill only if its whole 32-bit value equals this, alpha included.
		/// </summary>
		private int targetColor;

		/// <summary>
		/// Recurses into the four child links but not into NextBL, so a child shared by two links
		/// is printed twice.
		/// </summary>
		public override string ToString()
		{
			var str = "";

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
		/// Scan near pixel, targetColor is *maybe* start position color.
		/// </summary>
		public BucketDrawer32 Scan(PrimitiveBitmapInt32 pb, int targetColor, BucketDrawer32 endBL)
		{
			// endBL must be the current list tail. Each helper appends after it and returns the
			// new tail, which is passed on to the next helper and then returned.
			this.pixels = pb.Pixels;
			this.width = pb.Width;
			this.height = pb.Height;
			this.baseAddress = this.Y * this.width;
			this.targetColor = targetColor;

			// A center check needs its neighbor row to exist (Y > 0 for above, Y < height-1 for
			// below). Among the factories, only CreateStart sets both flags.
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

			// The widening helper is picked by which neighbor rows exist; on a one-row bitmap only
			// row Y itself is scanned.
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
		/// Reads only column LeftX, which covers the whole span of CreateStart's one-pixel run. A
		/// match above or below becomes a single child that is both the left and right child on
		/// that row, so widening on either side keeps growing the same run.
		/// </summary>
		private BucketDrawer32 scanCenterUpAndDown(BucketDrawer32 endBL)
		{
			BucketDrawer32? cbl1 = null, cbl2 = null;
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
		/// Splits the row above the span into child runs, one per stretch of matching pixels.
		/// Example over x=2..6 with the pixels above being match, match, miss, match, match: run
		/// 2..3 is made and closed with RightIsEnd at x=4. Then a run from 5 is made with
		/// LeftIsEnd, and at the end it gets RightX=6 and becomes RightUpBL.
		/// </summary>
		private BucketDrawer32 scanCenterUp(BucketDrawer32 endBL)
		{
			BucketDrawer32? cbl = null;
			// A run touching LeftX is kept as LeftUpBL with its left end open, so left widening
			// can extend it.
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
					// A miss closes the open run at the column before it.
					if (cbl != null)
					{
						cbl.RightX = x - 1;
						cbl.RightIsEnd = true;
						cbl = null;
					}
				}
			}
			// A run that reaches RightX stays open on the right. If it began at LeftX, it is both
			// the left and the right child.
			if (cbl != null)
			{
				cbl.RightX = this.RightX;
				this.RightUpBL = cbl;
			}

			return endBL;
		}


		/// <summary>
		/// Same split as scanCenterUp, done on the row below.
		/// </summary>
		private BucketDrawer32 scanCenterDown(BucketDrawer32 endBL)
		{
			BucketDrawer32? cbl = null;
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
				// When the loop ends x is RightX+1, so this sets RightX.
				cbl.RightX = x - 1;
				this.RightDownBL = cbl;
			}

			return endBL;
		}

		/// <summary>
		/// Moves LeftX left one column at a time while row Y matches. At each new column, a miss
		/// above or below closes the open child there with its LeftX at the previous column. A
		/// match with no open child starts a new child at this column.
		/// </summary>
		private BucketDrawer32 scanLeftUpAndDown(BucketDrawer32 endBL)
		{
			while (true)
			{
				this.LeftX--;
				// LeftX < 0 is tested first so the index is never negative. On stopping, LeftX
				// goes back to the last matching column, and any open children take it as their
				// left edge, still open so their own Scan can widen them further.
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
							// Marked RightIsEnd so its own Scan widens it only leftward.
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
		/// Bottom-row case of scanLeftUpAndDown: only the row above is tracked.
		/// </summary>
		private BucketDrawer32 scanLeftUp(BucketDrawer32 endBL)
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
		/// Top-row case of scanLeftUpAndDown: only the row below is tracked.
		/// </summary>
		private BucketDrawer32 scanLeftDown(BucketDrawer32 endBL)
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
		/// One-row case: widens LeftX with no neighbor rows to track.
		/// </summary>
		private BucketDrawer32 scanLeft(BucketDrawer32 endBL)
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
		/// Mirror of scanLeftUpAndDown moving RightX to the right. New children are marked
		/// LeftIsEnd so they widen only rightward, and a miss closes the open child at RightX-1.
		/// </summary>
		private BucketDrawer32 scanRightUpAndDown(BucketDrawer32 endBL)
		{
			while (true)
			{
				this.RightX++;
				// RightX >= width is tested first so the index stays inside the row.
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
		/// Bottom-row mirror: only the row above is tracked.
		/// </summary>
		private BucketDrawer32 scanRightUp(BucketDrawer32 endBL)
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
		/// Top-row mirror: only the row below is tracked.
		/// </summary>
		private BucketDrawer32 scanRightDown(BucketDrawer32 endBL)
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
		private BucketDrawer32 scanRight(BucketDrawer32 endBL)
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
