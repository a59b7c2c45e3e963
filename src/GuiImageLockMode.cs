namespace SpriteEditor;

/// <summary>
/// How a locked image's pixels are used. Changes to the locked pixels are written back on Unlock
/// only in WriteOnly and ReadWrite modes.
/// </summary>
internal enum GuiImageLockMode
{
    ReadOnly,
    WriteOnly,
    ReadWrite,
}
