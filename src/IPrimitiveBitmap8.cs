/*
 * 8-bit bitmap whose pixels are stored as a byte array. It supports cloning, rectangle and mask
 * copies, transformed copies, per-pixel access, line and shape drawing with a byte color, mask
 * fills, and bucket-mask generation returning a mask together with a rectangle.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface IPrimitiveBitmap8 {
    Size Size { get; }
    int Width { get; }
    int Height { get; }

    byte[] Pixels { get; }

    PrimitiveBitmap8 Clone(Rectangle rect);
    PrimitiveBitmap8 Clone();
    void Fill(byte color);
    void Copy(Point distPt, IPrimitiveBitmap8 src, Rectangle srcRect);
    /// <summary>
    /// Unlike Copy, this takes no source rectangle; the mask is itself an 8-bit bitmap.
    /// </summary>
    void CopyWithMask(Point distPt, IPrimitiveBitmap8 src, IPrimitiveBitmap8 mask);
    /// <summary>
    /// The scale is a PointF, so x and y scale separately, while the angle is a single float.
    /// </summary>
    void CopyTransform(PointF distAxis, IPrimitiveBitmap8 src, PointF scale, float angle);

    bool IsInside(Point pt);

    byte GetPixel(Point pt);
    void SetPixel(byte color, Point pt);
    void DrawLine(byte color, Point start, Point end);
    void DrawLine(byte color, Point start, Point end, int lineWidth);
    void DrawRectangle(byte color, Rectangle rect, int lineWidth);
    void FillRectangle(byte color, Rectangle rect);
    void FillCircle(byte color, Point axis, int diameter);
    void DrawEllipse(byte color, Rectangle rect, int lineWidth);
    void FillEllipse(byte color, Rectangle rect);

    void FillMask(byte color, Point distPt, IPrimitiveBitmap8 srcMask, Rectangle srcRect);

    (PrimitiveBitmap8, Rectangle) GenerateBucketMask(Point distPt);
}
