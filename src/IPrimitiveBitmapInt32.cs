/*
 * 32-bit bitmap that stores its pixels as an int array. It supports cloning, rectangle copies,
 * per-pixel access with int colors, mask inversion, and bucket-mask generation that returns an
 * 8-bit mask.
 */
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// 整数型配列で実装する伝達色にアクセスするためのインターフェース
/// </summary>
internal interface IPrimitiveBitmapInt32 {
    Size Size { get; }
    int Width { get; }
    int Height { get; }

    int[] Pixels { get; }

    PrimitiveBitmapInt32 Clone();
    PrimitiveBitmapInt32 Clone(Rectangle rect);
    void Copy(Point distPt, IPrimitiveBitmapInt32 src, Rectangle srcRect);
    /// <summary>
    /// The source is 32-bit but the mask is an 8-bit bitmap, so the two formats are mixed here.
    /// </summary>
    void CopyWithMask(Point distPt, IPrimitiveBitmapInt32 src, IPrimitiveBitmap8 mask);

    int GetPixel(Point pt);
    void SetPixel(int color, Point pt);
    void InvertMask(PrimitiveBitmap8 mask, Point distPt, Rectangle srcRect);

    (PrimitiveBitmap8, Rectangle) GenerateBucketMask(Point distPt);
}
