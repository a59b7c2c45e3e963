namespace SpriteEditor
{
    /// <summary>
    /// Queue node: a span, its neighbour-run links, and flags telling Scan which work the parent
    /// has already done.
    /// </summary>
    internal class GLBucketLineRef8
    {
        /// <summary>
        /// Starting node: a one-pixel span whose rows above and below are both checked.
        /// </summary>
        public static GLBucketLineRef8 CreateStart(int x, int y)
        {
            return new GLBucketLineRef8() { LeftX = x, RightX = x, Y = y, EnableCenterUp = true, EnableCenterDown = true };
        }

        /// <summary>
        /// Child on the row above its parent. Only the row further up is checked across its initial
        /// span, since below it lies the parent's run, already filled by the time this node is
        /// scanned.
        /// </summary>
        public static GLBucketLineRef8 CreateUp(int x, int y)
        {
            return new GLBucketLineRef8() { LeftX = x, RightX = x, Y = y, EnableCenterUp = true };
        }

        /// <summary>
        /// Child on the row below its parent; only the row further down is checked across its
        /// initial span.
        /// </summary>
        public static GLBucketLineRef8 CreateDown(int x, int y)
        {
            return new GLBucketLineRef8() { LeftX = x, RightX = x, Y = y, EnableCenterDown = true };
        }

        /// <summary>
        /// Inclusive bounds; a parent's scan may widen them before this node's own Scan widens them
        /// further.
        /// </summary>
        public int LeftX;
        public int RightX;
        public int Y;

        /// <summary>
        /// True when the pixel just beyond that end on this row was found not to match, so that
        /// side is not widened again.
        /// </summary>
        public bool LeftIsEnd;
        public bool RightIsEnd;

        /// <summary>
        /// Runs on the neighbouring rows that are open at the current left end. The center check
        /// seeds them, and the left pass extends, closes or replaces them.
        /// </summary>
        public GLBucketLineRef8 LeftUpBL;
        public GLBucketLineRef8 LeftDownBL;

        /// <summary>
        /// Open runs at the right end, seeded by the center check and continued by the right pass.
        /// </summary>
        public GLBucketLineRef8 RightUpBL;
        public GLBucketLineRef8 RightDownBL;

        /// <summary>
        /// Select which neighbour rows are checked across the pre-widening span.
        /// </summary>
        public bool EnableCenterUp;
        public bool EnableCenterDown;

        /// <summary>
        /// Link to the next node; GenerateMask walks it while Scan keeps appending behind the tail.
        /// </summary>
        public GLBucketLineRef8 NextBL;

        /// <summary>
        /// Formats the span, flags and links as text inside braces.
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
        /// State for one Scan call, read by the private helpers.
        /// </summary>
        private byte[] pixels;
        private int width;
        private int height;
        /// <summary>
        /// Start index of row Y; an offset of -width or +width reaches the same column on the row
        /// above or below.
        /// </summary>
        private int baseAddress;
        private uint targetColor;

        /// <summary>
        /// The order matters: the center check reads the span before widening and sets the open-run
        /// links, then the left pass, then the right pass. The queue tail is passed into each
        /// helper and replaced by what it returns. Each branch picks a helper that reads only rows
        /// that exist, using 0 &lt; Y for the row above and Y &lt; height - 1 for the row below.
        /// </summary>
        public GLBucketLineRef8 Scan(byte[] pixels, int width, int height, uint targetColor, GLBucketLineRef8 endBL)
        {
            this.pixels = pixels;
            this.width = width;
            this.height = height;
            this.targetColor = targetColor;
            baseAddress = Y * width;

            // Three center variants, or none when the flagged rows fall outside the image.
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

            // Skipped when the parent already found this row's left boundary.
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

            // Skipped when the right boundary is already known; otherwise widened after the left
            // pass.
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
        /// Reached only for a node with both center flags; CreateStart is the sole factory that
        /// sets both, and its one-pixel span needs just the LeftX column. A found run is shared by
        /// both sides, so the two passes extend it at either end.
        /// </summary>
        private GLBucketLineRef8 scanCenterUpAndDown(GLBucketLineRef8 endBL)
        {
            GLBucketLineRef8 leftUpBL = null;
            GLBucketLineRef8 leftDownBL = null;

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
        /// Scans the row above from LeftX to RightX and queues a node for each maximal matching
        /// stretch. Example: span 0..3 with the pixels above not, match, match, not gives one node
        /// at 1 with LeftIsEnd, closed at x = 3 with RightX 2 and RightIsEnd. Neither link is set,
        /// so the widening passes start with no open run above.
        /// </summary>
        private GLBucketLineRef8 scanCenterUp(GLBucketLineRef8 endBL)
        {
            GLBucketLineRef8 leftUpBL = null;

            if (pixels[baseAddress + LeftX - width] == targetColor)
            {
                leftUpBL = CreateUp(LeftX, Y - 1);
                endBL.NextBL = leftUpBL;
                endBL = leftUpBL;
                LeftUpBL = leftUpBL;
            }

            // The loop ends with x = RightX + 1, which the code after it uses as the closing
            // bound.
            int x = LeftX + 1;
            for (; x <= RightX; x++)
            {
                if (pixels[baseAddress + x - width] == targetColor)
                {
                    if (leftUpBL == null)
                    {
                        leftUpBL = CreateUp(x, Y - 1);
                        // Column x - 1 above failed the match, so this run's left edge is final.
                        leftUpBL.LeftIsEnd = true;
                        endBL.NextBL = leftUpBL;
                        endBL = leftUpBL;
                    }
                }
                else
                {
                    if (leftUpBL != null)
                    {
                        // Close the open run at the previous column; its right edge is now known.
                        leftUpBL.RightX = x - 1;
                        leftUpBL.RightIsEnd = true;
                        leftUpBL = null;
                    }
                }
            }
            // A run that reaches the span's right end stays open: its RightX is set to the span
            // end, and the right pass takes it over through RightUpBL.
            if (leftUpBL != null)
            {
                leftUpBL.RightX = x - 1;
                RightUpBL = leftUpBL;
            }

            return endBL;
        }

        /// <summary>
        /// Row-below counterpart of scanCenterUp.
        /// </summary>
        private GLBucketLineRef8 scanCenterDown(GLBucketLineRef8 endBL)
        {
            GLBucketLineRef8 leftDownBL = null;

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
        /// Moves LeftX left while it stays at or above 0 and the row pixel matches, checking the
        /// pixels above and below at each new column. A mismatch closes the open run at LeftX + 1
        /// and marks its left end. A match with no open run queues a node starting here, with its
        /// right end known.
        /// </summary>
        private GLBucketLineRef8 scanLeftUpAndDown(GLBucketLineRef8 endBL)
        {
            while (true)
            {
                LeftX--;

                if (LeftX < 0 || pixels[baseAddress + LeftX] != targetColor)
                {
                    // Back up to the last matching column; open runs get it as their left bound
                    // and stay free to widen left themselves.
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
        /// Left pass with a row above only.
        /// </summary>
        private GLBucketLineRef8 scanLeftUp(GLBucketLineRef8 endBL)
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
        /// Left pass with a row below only.
        /// </summary>
        private GLBucketLineRef8 scanLeftDown(GLBucketLineRef8 endBL)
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
        /// Left pass with no neighbour rows: it only moves LeftX to the leftmost matching column.
        /// </summary>
        private GLBucketLineRef8 scanLeft(GLBucketLineRef8 endBL)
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
        /// Right pass mirroring scanLeftUpAndDown. RightX grows until it hits width or a mismatch,
        /// closed runs end at RightX - 1 with RightIsEnd, and new runs start at RightX with
        /// LeftIsEnd.
        /// </summary>
        private GLBucketLineRef8 scanRightUpAndDown(GLBucketLineRef8 endBL)
        {
            while (true)
            {
                RightX++;

                // Checking width first keeps the read inside the row.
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
        /// Right pass with a row above only.
        /// </summary>
        private GLBucketLineRef8 scanRightUp(GLBucketLineRef8 endBL)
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
        /// Right pass with a row below only.
        /// </summary>
        private GLBucketLineRef8 scanRightDown(GLBucketLineRef8 endBL)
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
        /// Right pass with no neighbour rows: it moves RightX to the rightmost matching column.
        /// </summary>
        private GLBucketLineRef8 scanRight(GLBucketLineRef8 endBL)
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
