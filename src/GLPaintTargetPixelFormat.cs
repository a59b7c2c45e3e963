namespace SpriteEditor;

/// <summary>
/// Pixel layout of the current paint target: 8-bit palette indices or 32-bit RGBA colours.
/// Rg16i is the two 16-bit integer channels used by the drawn-rect analysis.
/// </summary>
internal enum GLPaintTargetPixelFormat
{
    None,
    Bit8,
    Bit32,
    Rg16i,
}
