using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// バイト列で実装する伝達色にアクセスするためのインターフェース
/// </summary>
internal interface IPrimitiveBitmapByte32 {
    /// <summary>
    /// 32-bit colours stored as bytes, four per pixel, in Pixels.
    /// </summary>
    Size Size { get; }
    int Width { get; }
    int Height { get; }

    byte[] Pixels { get; }
}
