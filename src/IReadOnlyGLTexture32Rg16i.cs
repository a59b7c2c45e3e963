/*
 * Read-only GL texture read back as a ushort array; unlike the 32-bit and 8-bit texture
 * interfaces, it offers no pixel reads or cloning.
 */
using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// RG16整数型機能を持つ読み取り専用OpenTK.Graphics.OpenGL.TextureWrapper
/// </summary>
internal interface IReadOnlyGLTexture32Rg16i {
    /// <summary>
    /// OpenTK.Graphics.OpenGL.Textureの明示的なラップ
    /// </summary>
    int Id { get; }
    Size Size { get; }
    int Width { get; }
    int Height { get; }
    bool IsDisposed { get; }

    ushort[] ToUnsignedShortArray();
}
