/*
 * Builds an 8-bit fill mask and the bounding rectangle of the filled area from a start point, for
 * 32-bit or 8-bit source textures. Each GenerateMask reads the source pixels into an array and
 * seeds a run queue with the start pixel. It then walks the queue while each run's Scan appends
 * neighbour runs. Each processed run is overwritten in the array with a value unequal to the seed
 * value, so it never matches again, and is set to 1 in the mask. Mask rows are padded to a
 * multiple of four bytes, wrapped in a GLTexture8, and released by the result's Dispose.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Drawing.Imaging;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace SpriteEditor
{
    /// <summary>
    /// Mask texture plus the inclusive bounds of the fill. A default value or an out-of-range start
    /// has a null mask, so Enabled is false.
    /// </summary>
    internal struct GLBucketResult8 : IDisposable
    {
        private GLTexture8 mask;
        private Rectangle rect;

        public bool Enabled => mask != null && (rect.Width > 0 || rect.Height > 0);
        public GLTexture8 Mask => mask;
        public Rectangle Rect => rect;

        public GLBucketResult8(GLTexture8 mask, Rectangle rect)
        {
            this.mask = mask;
            this.rect = rect;
        }

        /// <summary>
        /// Copies of this struct hold the same mask reference, so Dispose on any copy disposes that
        /// one texture.
        /// </summary>
        public void Dispose()
        {
            mask?.Dispose();
        }
    }

    internal class GLBucketPaintRef32To8
    {
        /// <summary>
        /// Returns an empty result when distPt lies outside the texture. Otherwise it fills the
        /// region connected to distPt through left, right, up and down neighbours whose 32-bit
        /// value equals the start pixel's value.
        /// </summary>
        public static GLBucketResult8 GenerateMask(IReadOnlyGLTexture32 srcTx, Point distPt)
        {
            if (!(new Rectangle(Point.Empty, srcTx.Size).Contains(distPt)))
            {
                return new GLBucketResult8(null, Rectangle.Empty);
            }

            int width = srcTx.Width;
            int height = srcTx.Height;

            var pixels = srcTx.ToUnsignedIntArray();
            byte[] maskPixels = new byte[width * height];

            uint focusColor = pixels[distPt.X + distPt.Y * width];
            // Any value other than focusColor would do: filled pixels then fail the match, so no
            // run re-enters them. A focus value of 0 gives 1, and anything else gives 0.
            uint fillColor = (focusColor == 0x00000000) ? ((uint)0x00000001) : ((uint)0x00000000);

            GLBucketLineRef32 startBL = GLBucketLineRef32.CreateStart(distPt.X, distPt.Y);
            GLBucketLineRef32 endBL = startBL;
            int minX = distPt.X;
            int maxX = distPt.X;
            int minY = distPt.Y;
            int maxY = distPt.Y;
            int k = 0;

            for (var bl = startBL; bl != null; bl = bl.NextBL)
            {
                endBL = bl.Scan(pixels, width, height, focusColor, endBL);

                // Filled only after Scan, when LeftX and RightX are final; RightX - LeftX + 1
                // counts the inclusive span.
                Array.Fill(pixels, fillColor, bl.LeftX + bl.Y * width, bl.RightX - bl.LeftX + 1);
                Array.Fill(maskPixels, (byte)1, bl.LeftX + bl.Y * width, bl.RightX - bl.LeftX + 1);

                // Once the counter passes 1,000,000, the walk ends and any runs still queued are
                // left unfilled.
                if (k > 1000000) break;
                k++;

                if (bl.LeftX < minX) minX = bl.LeftX;
                if (maxX < bl.RightX) maxX = bl.RightX;
                if (bl.Y < minY) minY = bl.Y;
                if (maxY < bl.Y) maxY = bl.Y;
            }

            if (width % 4 != 0)
            {
                // Pads each row with zero bytes to the next multiple of four. For example, width
                // 10 gives padding 2 and newWidth 12, so row i moves from offset 10i to 12i.
                int newWidth = ((4 - width % 4) % 4) + width;
                byte[] newMaskPixels = new byte[newWidth * height];
                for (int i = 0; i < height; i++)
                {
                    System.Array.Copy(maskPixels, i * width, newMaskPixels, i * newWidth, width);
                }
                maskPixels = newMaskPixels;
            }

            // The rectangle is the inclusive bounding box of the processed runs, hence the +1 on
            // each extent.
            return new GLBucketResult8(new GLTexture8(srcTx.Size, maskPixels), new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1));
        }
    }

    internal class GLBucketPaintRef8To8
    {
        /// <summary>
        /// Same fill over one byte per pixel; the byte seed value is widened to uint where Scan
        /// compares it.
        /// </summary>
        public static GLBucketResult8 GenerateMask(IReadOnlyGLTexture8 srcTx, Point distPt)
        {
            if (!(new Rectangle(Point.Empty, srcTx.Size).Contains(distPt)))
            {
                return new GLBucketResult8(null, Rectangle.Empty);
            }

            int width = srcTx.Width;
            int height = srcTx.Height;

            var pixels = srcTx.ToByteArray(true);
            byte[] maskPixels = new byte[width * height];

            byte focusColor = pixels[distPt.X + distPt.Y * width];
            byte fillColor = (focusColor == 0x00) ? ((byte)0x01) : ((byte)0x00);

            GLBucketLineRef8 startBL = GLBucketLineRef8.CreateStart(distPt.X, distPt.Y);
            GLBucketLineRef8 endBL = startBL;
            int minX = distPt.X;
            int maxX = distPt.X;
            int minY = distPt.Y;
            int maxY = distPt.Y;
            int k = 0;

            for (var bl = startBL; bl != null; bl = bl.NextBL)
            {
                endBL = bl.Scan(pixels, width, height, focusColor, endBL);

                Array.Fill(pixels, fillColor, bl.LeftX + bl.Y * width, bl.RightX - bl.LeftX + 1);
                Array.Fill(maskPixels, (byte)1, bl.LeftX + bl.Y * width, bl.RightX - bl.LeftX + 1);

                if (k > 1000000) break;
                k++;

                if (bl.LeftX < minX) minX = bl.LeftX;
                if (maxX < bl.RightX) maxX = bl.RightX;
                if (bl.Y < minY) minY = bl.Y;
                if (maxY < bl.Y) maxY = bl.Y;
            }

            if (width % 4 != 0)
            {
                int newWidth = ((4 - width % 4) % 4) + width;
                byte[] newMaskPixels = new byte[newWidth * height];
                for (int i = 0; i < height; i++)
                {
                    System.Array.Copy(maskPixels, i * width, newMaskPixels, i * newWidth, width);
                }
                maskPixels = newMaskPixels;
            }

            return new GLBucketResult8(new GLTexture8(srcTx.Size, maskPixels), new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1));
        }
    }
}
