namespace SpriteEditor;

/// <summary>
/// The mouse cursors the editor shows. Draw, Eyedropper, Palm and Zoom are the editor's own
/// cursors; the others are the system ones of the same name.
/// </summary>
internal enum GuiCursorType
{
    Default,
    Draw,
    Eyedropper,
    Palm,
    Zoom,
    No,
    Cross,
    SizeAll,
    SizeNESW,
    SizeNS,
    SizeNWSE,
    SizeWE,
}
