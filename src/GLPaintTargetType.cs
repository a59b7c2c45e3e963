namespace SpriteEditor;

/// <summary>
/// Whether the paint target is a control's window (origin at the bottom in GL) or a texture
/// attached to the context's framebuffer (origin at the top, as the texture data).
/// </summary>
internal enum GLPaintTargetType
{
    None,
    Control,
    Texture,
}
