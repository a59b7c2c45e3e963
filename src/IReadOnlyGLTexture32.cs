/*
 * Read-only 32-bit GL texture giving its dimensions, option, disposal state, pixel reads as
 * BrabeniaColor, cloning, and readback as an unsigned int array.
 */
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Bitmap相当の32bit伝達色機能を持つ読み取り専用OpenTK.Graphics.OpenGL.TextureWrapper
/// </summary>
internal interface IReadOnlyGLTexture32 {
    /// <summary>
    /// OpenTK.Graphics.OpenGL.Textureの明示的なラップ
    /// </summary>
    int Id { get; }
    Size Size { get; }
    int Width { get; }
    int Height { get; }
    GLTextureOption Option { get; }
    bool IsDisposed { get; }

    BrabeniaColor GetPixel(Point pt);
    BrabeniaColor GetPixel(int x, int y);

    /// <summary>
    /// Both Clone overloads return the writable GLTexture32 type.
    /// </summary>
    GLTexture32 Clone();
    GLTexture32 Clone(Rectangle rect);

    void SetOption(GLTextureOption option);

    uint[] ToUnsignedIntArray();
}
