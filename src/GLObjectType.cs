namespace SpriteEditor;

/// <summary>
/// Kind of GL texture recorded for an active texture.
/// </summary>
internal enum GLObjectType
{
    Texture8,
    Texture32,
    Texture32_Rg16i,
}
