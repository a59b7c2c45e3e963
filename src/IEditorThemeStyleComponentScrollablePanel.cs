/*
 * Exposes a scrollable panel's style as a body box and a scroll bar.
 */
namespace SpriteEditor
{
    internal interface IEditorThemeStyleComponentScrollablePanel
    {
        EditorStylePlainBox Body { get; }
        EditorThemeStyleComponentScrollBar ScrollBar { get; }
    }
}
