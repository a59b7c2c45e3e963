/*
 * Read-only 8-bit GL texture with byte pixel reads, cloning to GLTexture8, byte-array readback and
 * ErrorCheck.
 */
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// Bitmap相当の8bitパレット機能を持つ読み取り専用OpenTK.Graphics.OpenGL.TextureWrapper
/// </summary>
internal interface IReadOnlyGLTexture8 {
    /// <summary>
    /// OpenTK.Graphics.OpenGL.Textureの明示的なラップ
    /// </summary>
    int Id { get; }
    Size Size { get; }
    int Width { get; }
    int Height { get; }
    bool IsDisposed { get; }

    GLTexture8 Clone();
    GLTexture8 Clone(Rectangle rect);

    byte GetPixel(Point pt);
    byte GetPixel(int x, int y);

    /// <summary>
    /// paddingCut is optional and false by default.
    /// </summary>
    byte[] ToByteArray(bool paddingCut = false);

    void ErrorCheck();
}
