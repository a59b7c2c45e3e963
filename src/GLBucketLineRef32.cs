/*
 * Grows one horizontal run of pixels that equal a target colour in a 32-bit pixel array, as one
 * step of a scanline flood fill, and queues the runs it touches on the rows above and below. Each
 * node is an inclusive span on row Y that starts one pixel wide and may be stretched by its parent
 * before its own Scan. Scan first checks the neighbouring rows across that span, then widens it
 * left and then right. Each new neighbour run is appended to the queue linked through NextBL, and
 * Scan returns the new tail. The Left*BL and Right*BL fields hand open neighbour runs from the
 * center check to the widening passes, so a run reaching past the span's end is stretched rather
 * than queued again.
 */
namespace SpriteEditor
{
    /// <summary>
    /// One node of the fill's work queue: a span plus the neighbour runs and flags used while
    /// scanning it. GenerateMask fills the span only after Scan has fixed its final bounds.
    /// </summary>
    internal class GLBucketLineRef32
    {
        /// <summary>
        /// Seed run for the starting pixel; both center flags are set, so the rows above and below
        /// are checked at that one column.
        /// </summary>
        public static GLBucketLineRef32 CreateStart(int x, int y)
        {
            return new GLBucketLineRef32() { LeftX = x, RightX = x, Y = y, EnableCenterUp = true, EnableCenterDown = true };
        }

        /// <summary>
        /// Run found on the row above its parent. Only the row further up is checked across its
        /// initial span, because the row below across that span is the parent's run, which
        /// GenerateMask fills before this node is scanned.
        /// </summary>
        public static GLBucketLineRef32 CreateUp(int x, int y)
        {
            return new GLBucketLineRef32() { LeftX = x, RightX = x, Y = y, EnableCenterUp = true };
        }

        /// <summary>
        /// Mirror of CreateUp for a run found on the row below its parent; only the row further
        /// down gets the center check.
        /// </summary>
        public static GLBucketLineRef32 CreateDown(int x, int y)
        {
            return new GLBucketLineRef32() { LeftX = x, RightX = x, Y = y, EnableCenterDown = true };
        }

        /// <summary>
        /// Inclusive column bounds. Scan moves them outward, and a parent's scan may already have
        /// stretched them before this node is scanned.
        /// </summary>
        public int LeftX;
        public int RightX;
        public int Y;

        /// <summary>
        /// Set when a pixel just past that end on this row was already seen not to match, so Scan
        /// skips widening in that direction.
        /// </summary>
        public bool LeftIsEnd;
        public bool RightIsEnd;

        /// <summary>
        /// Runs above and below that are still open at the span's left end. The center check sets
        /// them, and scanLeft* stretches, closes or replaces them as LeftX moves.
        /// </summary>
        public GLBucketLineRef32 LeftUpBL;
        public GLBucketLineRef32 LeftDownBL;

        /// <summary>
        /// Right-side counterparts, carried from the center check into scanRight*; they may point
        /// at the same nodes as the left links.
        /// </summary>
        public GLBucketLineRef32 RightUpBL;
        public GLBucketLineRef32 RightDownBL;

        /// <summary>
        /// Whether the row above or below is checked across the span as it stands before widening.
        /// Beyond that span, only the widening passes look at neighbour rows.
        /// </summary>
        public bool EnableCenterUp;
        public bool EnableCenterDown;

        /// <summary>
        /// Next node in the work queue. Scan links new runs after the tail it is given, and
        /// GenerateMask follows these links until null.
        /// </summary>
        public GLBucketLineRef32 NextBL;

        /// <summary>
        /// Lists the span, flags and neighbour links as one brace-wrapped line of text.
        /// </summary>
        public string ToString()
        {
            string result = "";

            result += "{";

            result += "LeftX:" + LeftX + ", ";
            result += "RightX:" + RightX + ", ";
            result += "Y:" + Y + ", ";

            result += "LeftIsEnd:" + LeftIsEnd + ", ";
            result += "RightIsEnd:" + RightIsEnd + ", ";

            result += "LeftUpBL:" + LeftUpBL + ", ";
            result += "LeftDownBL:" + LeftDownBL + ", ";

            result += "RightUpBL:" + RightUpBL + ", ";
            result += "RightDownBL:" + RightDownBL + ", ";

            result += "EnableCenterUp:" + EnableCenterUp + ", ";
            result += "EnableCenterDown:" + EnableCenterDown;

            result += "}";

            return result;
        }

        /// <summary>
        /// Scan's arguments, stored so the private helpers can read them; each Scan call overwrites
        /// them.
        /// </summary>
        private uint[] pixels;
        private int width;
        private int height;
        /// <summary>
        /// Index of column 0 of row Y; adding or subtracting width reaches the same column one row
        /// down or up.
        /// </summary>
        private int baseAddress;
        private uint targetColor;

        public GLBucketLineRef32 Scan(uint[] pixels, int width, int height, uint targetColor, GLBucketLineRef32 endBL)
        {
            this.pixels = pixels;
            this.width = width;
            this.height = height;
            this.targetColor = targetColor;
            baseAddress = Y * width;

            // A row above exists only when Y > 0, and a row below only when Y < height - 1. The
            // flags and these bounds pick one of three center checks, or none.
            if (EnableCenterUp && 0 < Y)
            {
                if (EnableCenterDown && Y < height - 1)
                {
                    endBL = scanCenterUpAndDown(endBL);
                }
                else
                {
                    endBL = scanCenterUp(endBL);
                }
            }
            else if (EnableCenterDown && Y < height - 1)
            {
                endBL = scanCenterDown(endBL);
            }

            // Left widening inspects whichever neighbour rows exist; with height 1 it reads only
            // row Y.
            if (LeftIsEnd == false)
            {
                if (0 < Y)
                {
                    if (Y < height - 1)
                    {
                        endBL = scanLeftUpAndDown(endBL);
                    }
                    else
                    {
                        endBL = scanLeftUp(endBL);
                    }
                }
                else
                {
                    if (Y < height - 1)
                    {
                        endBL = scanLeftDown(endBL);
                    }
                    else
                    {
                        endBL = scanLeft(endBL);
                    }
                }
            }

            // Runs after the left pass, with RightX still at the original right end and
            // RightUpBL/RightDownBL as the center check left them.
            if (RightIsEnd == false)
            {
                if (0 < Y)
                {
                    if (Y < height - 1)
                    {
                        endBL = scanRightUpAndDown(endBL);
                    }
                    else
                    {
                        endBL = scanRightUp(endBL);
                    }
                }
                else
                {
                    if (Y < height - 1)
                    {
                        endBL = scanRightDown(endBL);
                    }
                    else
                    {
                        endBL = scanRight(endBL);
                    }
                }
            }

            return endBL;
        }

        /// <summary>
        /// Of the factories, only CreateStart sets both center flags, and its span is one pixel, so
        /// a single column is checked above and below. Any run found there becomes both the left
        /// and the right open run, so the left pass stretches its LeftX and the right pass its
        /// RightX.
        /// </summary>
        private GLBucketLineRef32 scanCenterUpAndDown(GLBucketLineRef32 endBL)
        {
            GLBucketLineRef32 leftUpBL = null;
            GLBucketLineRef32 leftDownBL = null;

            if (pixels[baseAddress + LeftX - width] == targetColor)
            {
                leftUpBL = CreateUp(LeftX, Y - 1);
                endBL.NextBL = leftUpBL;
                endBL = leftUpBL;
                LeftUpBL = leftUpBL;
            }

            if (pixels[baseAddress + LeftX + width] == targetColor)
            {
                leftDownBL = CreateDown(LeftX, Y + 1);
                endBL.NextBL = leftDownBL;
                endBL = leftDownBL;
                LeftDownBL = leftDownBL;
            }

            RightUpBL = leftUpBL;
            RightDownBL = leftDownBL;

            return endBL;
        }

        /// <summary>
        /// Walks the row above across LeftX..RightX and queues one node per maximal matching
        /// stretch. Example: a span of 2..6 where the pixels above are match, match, no, match,
        /// match. This gives node A at 2, closed at RightX 3 with RightIsEnd, and node B from 5
        /// with LeftIsEnd, finished at RightX 6. A stays in LeftUpBL so the left pass can extend
        /// it, and B goes to RightUpBL.
        /// </summary>
        private GLBucketLineRef32 scanCenterUp(GLBucketLineRef32 endBL)
        {
            GLBucketLineRef32 leftUpBL = null;

            if (pixels[baseAddress + LeftX - width] == targetColor)
            {
                leftUpBL = CreateUp(LeftX, Y - 1);
                endBL.NextBL = leftUpBL;
                endBL = leftUpBL;
                LeftUpBL = leftUpBL;
            }

            // Column LeftX was handled just above; the loop starts at the next column and leaves x
            // at RightX + 1.
            int x = LeftX + 1;
            for (; x <= RightX; x++)
            {
                if (pixels[baseAddress + x - width] == targetColor)
                {
                    if (leftUpBL == null)
                    {
                        leftUpBL = CreateUp(x, Y - 1);
                        // The pixel above column x - 1 did not match, or a run would be open, so
                        // this run's left end is already known.
                        leftUpBL.LeftIsEnd = true;
                        endBL.NextBL = leftUpBL;
                        endBL = leftUpBL;
                    }
                }
                else
                {
                    if (leftUpBL != null)
                    {
                        // A non-matching pixel ends the open run one column earlier, with its
                        // right end known.
                        leftUpBL.RightX = x - 1;
                        leftUpBL.RightIsEnd = true;
                        leftUpBL = null;
                    }
                }
            }
            // A run still open at the span's right end may continue past it. It gets the span end
            // as RightX, keeps RightIsEnd false, and becomes RightUpBL for the right pass.
            if (leftUpBL != null)
            {
                leftUpBL.RightX = x - 1;
                RightUpBL = leftUpBL;
            }

            return endBL;
        }

        /// <summary>
        /// Same walk as scanCenterUp on the row below, reading at +width and setting LeftDownBL and
        /// RightDownBL.
        /// </summary>
        private GLBucketLineRef32 scanCenterDown(GLBucketLineRef32 endBL)
        {
            GLBucketLineRef32 leftDownBL = null;

            if (pixels[baseAddress + LeftX + width] == targetColor)
            {
                leftDownBL = CreateDown(LeftX, Y + 1);
                endBL.NextBL = leftDownBL;
                endBL = leftDownBL;
                LeftDownBL = leftDownBL;
            }

            int x = LeftX + 1;
            for (; x <= RightX; x++)
            {
                if (pixels[baseAddress + x + width] == targetColor)
                {
                    if (leftDownBL == null)
                    {
                        leftDownBL = CreateDown(x, Y + 1);
                        leftDownBL.LeftIsEnd = true;
                        endBL.NextBL = leftDownBL;
                        endBL = leftDownBL;
                    }
                }
                else
                {
                    if (leftDownBL != null)
                    {
                        leftDownBL.RightX = x - 1;
                        leftDownBL.RightIsEnd = true;
                        leftDownBL = null;
                    }
                }
            }
            if (leftDownBL != null)
            {
                leftDownBL.RightX = x - 1;
                RightDownBL = leftDownBL;
            }

            return endBL;
        }

        /// <summary>
        /// Steps LeftX left while it stays at or above 0 and the pixel on row Y matches. At each
        /// new column it tracks the runs above and below. A non-matching neighbour closes the open
        /// run at the previous column with LeftIsEnd. A matching neighbour with no open run queues
        /// a new node with RightIsEnd, since the column to its right had no open run.
        /// </summary>
        private GLBucketLineRef32 scanLeftUpAndDown(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                LeftX--;

                if (LeftX < 0 || pixels[baseAddress + LeftX] != targetColor)
                {
                    // Undo the failed step so LeftX is the last matching column. Open runs take it
                    // as their left bound but keep LeftIsEnd false, so they widen further on their
                    // own scan.
                    LeftX++;
                    if (LeftUpBL != null)
                    {
                        LeftUpBL.LeftX = LeftX;
                    }
                    if (LeftDownBL != null)
                    {
                        LeftDownBL.LeftX = LeftX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + LeftX - width] != targetColor)
                    {
                        if (LeftUpBL != null)
                        {
                            LeftUpBL.LeftX = LeftX + 1;
                            LeftUpBL.LeftIsEnd = true;
                            LeftUpBL = null;
                        }
                    }
                    else if (LeftUpBL == null)
                    {
                        LeftUpBL = CreateUp(LeftX, Y - 1);
                        LeftUpBL.RightIsEnd = true;
                        endBL.NextBL = LeftUpBL;
                        endBL = LeftUpBL;
                    }

                    if (pixels[baseAddress + LeftX + width] != targetColor)
                    {
                        if (LeftDownBL != null)
                        {
                            LeftDownBL.LeftX = LeftX + 1;
                            LeftDownBL.LeftIsEnd = true;
                            LeftDownBL = null;
                        }
                    }
                    else if (LeftDownBL == null)
                    {
                        LeftDownBL = CreateDown(LeftX, Y + 1);
                        LeftDownBL.RightIsEnd = true;
                        endBL.NextBL = LeftDownBL;
                        endBL = LeftDownBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Left widening when no row below exists; it tracks only runs above, otherwise as
        /// scanLeftUpAndDown.
        /// </summary>
        private GLBucketLineRef32 scanLeftUp(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                LeftX--;

                if (LeftX < 0 || pixels[baseAddress + LeftX] != targetColor)
                {
                    LeftX++;
                    if (LeftUpBL != null)
                    {
                        LeftUpBL.LeftX = LeftX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + LeftX - width] != targetColor)
                    {
                        if (LeftUpBL != null)
                        {
                            LeftUpBL.LeftX = LeftX + 1;
                            LeftUpBL.LeftIsEnd = true;
                            LeftUpBL = null;
                        }
                    }
                    else if (LeftUpBL == null)
                    {
                        LeftUpBL = CreateUp(LeftX, Y - 1);
                        LeftUpBL.RightIsEnd = true;
                        endBL.NextBL = LeftUpBL;
                        endBL = LeftUpBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Left widening when no row above exists; it tracks only runs below.
        /// </summary>
        private GLBucketLineRef32 scanLeftDown(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                LeftX--;

                if (LeftX < 0 || pixels[baseAddress + LeftX] != targetColor)
                {
                    LeftX++;
                    if (LeftDownBL != null)
                    {
                        LeftDownBL.LeftX = LeftX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + LeftX + width] != targetColor)
                    {
                        if (LeftDownBL != null)
                        {
                            LeftDownBL.LeftX = LeftX + 1;
                            LeftDownBL.LeftIsEnd = true;
                            LeftDownBL = null;
                        }
                    }
                    else if (LeftDownBL == null)
                    {
                        LeftDownBL = CreateDown(LeftX, Y + 1);
                        LeftDownBL.RightIsEnd = true;
                        endBL.NextBL = LeftDownBL;
                        endBL = LeftDownBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Left widening when neither neighbour row exists: LeftX moves left while in range and
        /// matching, then steps back one.
        /// </summary>
        private GLBucketLineRef32 scanLeft(GLBucketLineRef32 endBL)
        {
            do
            {
                LeftX--;
            } while (0 <= LeftX && pixels[baseAddress + LeftX] == targetColor);
            LeftX++;
            if (LeftDownBL != null)
            {
                LeftDownBL.LeftX = LeftX;
            }
            return endBL;
        }

        /// <summary>
        /// Rightward mirror of scanLeftUpAndDown. Closed runs get RightX = RightX - 1 with
        /// RightIsEnd, new runs start at RightX with LeftIsEnd, and runs still open end at the
        /// final RightX with RightIsEnd false.
        /// </summary>
        private GLBucketLineRef32 scanRightUpAndDown(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                RightX++;

                // The width <= RightX test comes first, so the pixel read never passes the end of
                // the row.
                if (width <= RightX || pixels[baseAddress + RightX] != targetColor)
                {
                    RightX--;
                    if (RightUpBL != null)
                    {
                        RightUpBL.RightX = RightX;
                    }
                    if (RightDownBL != null)
                    {
                        RightDownBL.RightX = RightX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + RightX - width] != targetColor)
                    {
                        if (RightUpBL != null)
                        {
                            RightUpBL.RightX = RightX - 1;
                            RightUpBL.RightIsEnd = true;
                            RightUpBL = null;
                        }
                    }
                    else if (RightUpBL == null)
                    {
                        RightUpBL = CreateUp(RightX, Y - 1);
                        RightUpBL.LeftIsEnd = true;
                        endBL.NextBL = RightUpBL;
                        endBL = RightUpBL;
                    }

                    if (pixels[baseAddress + RightX + width] != targetColor)
                    {
                        if (RightDownBL != null)
                        {
                            RightDownBL.RightX = RightX - 1;
                            RightDownBL.RightIsEnd = true;
                            RightDownBL = null;
                        }
                    }
                    else if (RightDownBL == null)
                    {
                        RightDownBL = CreateDown(RightX, Y + 1);
                        RightDownBL.LeftIsEnd = true;
                        endBL.NextBL = RightDownBL;
                        endBL = RightDownBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Right widening when no row below exists; it tracks only runs above.
        /// </summary>
        private GLBucketLineRef32 scanRightUp(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                RightX++;

                if (width <= RightX || pixels[baseAddress + RightX] != targetColor)
                {
                    RightX--;
                    if (RightUpBL != null)
                    {
                        RightUpBL.RightX = RightX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + RightX - width] != targetColor)
                    {
                        if (RightUpBL != null)
                        {
                            RightUpBL.RightX = RightX - 1;
                            RightUpBL.RightIsEnd = true;
                            RightUpBL = null;
                        }
                    }
                    else if (RightUpBL == null)
                    {
                        RightUpBL = CreateUp(RightX, Y - 1);
                        RightUpBL.LeftIsEnd = true;
                        endBL.NextBL = RightUpBL;
                        endBL = RightUpBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Right widening when no row above exists; it tracks only runs below.
        /// </summary>
        private GLBucketLineRef32 scanRightDown(GLBucketLineRef32 endBL)
        {
            while (true)
            {
                RightX++;

                if (width <= RightX || pixels[baseAddress + RightX] != targetColor)
                {
                    RightX--;
                    if (RightDownBL != null)
                    {
                        RightDownBL.RightX = RightX;
                    }
                    break;
                }
                else
                {
                    if (pixels[baseAddress + RightX + width] != targetColor)
                    {
                        if (RightDownBL != null)
                        {
                            RightDownBL.RightX = RightX - 1;
                            RightDownBL.RightIsEnd = true;
                            RightDownBL = null;
                        }
                    }
                    else if (RightDownBL == null)
                    {
                        RightDownBL = CreateDown(RightX, Y + 1);
                        RightDownBL.LeftIsEnd = true;
                        endBL.NextBL = RightDownBL;
                        endBL = RightDownBL;
                    }
                }
            }
            return endBL;
        }

        /// <summary>
        /// Right widening when neither neighbour row exists: RightX moves right while below width
        /// and matching, then steps back one.
        /// </summary>
        private GLBucketLineRef32 scanRight(GLBucketLineRef32 endBL)
        {
            do
            {
                RightX++;
            } while (RightX < width && pixels[baseAddress + RightX] == targetColor);
            RightX--;
            if (RightDownBL != null)
            {
                RightDownBL.RightX = RightX;
            }
            return endBL;
        }
    }
}
