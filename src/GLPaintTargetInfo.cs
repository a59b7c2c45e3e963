using OpenTK.GLControl;

namespace SpriteEditor;

/// <summary>
/// The surface GLPaint draws into: a control or one texture. Exactly one of Control, Texture8,
/// Texture32 and Texture32Rg16i is set; the parameterless form is "no target yet".
/// </summary>
internal class GLPaintTargetInfo
{
    public readonly GLControl? Control;
    public readonly GLTexture8? Texture8;
    public readonly GLTexture32? Texture32;
    public readonly GLTexture32Rg16i? Texture32Rg16i;

    public readonly GLPaintTargetType Type;
    public readonly GLPaintTargetPixelFormat PixelFormat;

    public GLPaintTargetInfo()
    {
        Type = GLPaintTargetType.None;
        PixelFormat = GLPaintTargetPixelFormat.None;
    }

    /// <summary>
    /// A control's default framebuffer holds RGBA colours.
    /// </summary>
    public GLPaintTargetInfo(GLControl control)
    {
        Control = control;
        Type = GLPaintTargetType.Control;
        PixelFormat = GLPaintTargetPixelFormat.Bit32;
    }

    public GLPaintTargetInfo(GLTexture8 texture)
    {
        Texture8 = texture;
        Type = GLPaintTargetType.Texture;
        PixelFormat = GLPaintTargetPixelFormat.Bit8;
    }

    public GLPaintTargetInfo(GLTexture32 texture)
    {
        Texture32 = texture;
        Type = GLPaintTargetType.Texture;
        PixelFormat = GLPaintTargetPixelFormat.Bit32;
    }

    public GLPaintTargetInfo(GLTexture32Rg16i texture)
    {
        Texture32Rg16i = texture;
        Type = GLPaintTargetType.Texture;
        PixelFormat = GLPaintTargetPixelFormat.Rg16i;
    }

    /// <summary>
    /// A control's size is its client area, read at the time of the call.
    /// </summary>
    public Size Size
    {
        get
        {
            if (Control != null) return Control.ClientSize;
            if (Texture8 != null) return Texture8.Size;
            if (Texture32 != null) return Texture32.Size;
            if (Texture32Rg16i != null) return Texture32Rg16i.Size;
            return Size.Empty;
        }
    }

    public int Width => Size.Width;
    public int Height => Size.Height;
}
