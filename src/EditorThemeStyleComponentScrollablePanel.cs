/*
 * Generic scrollable panel theme: a plain box body plus a scroll bar. The list view and frame
 * animation list implement the same interface and add item and cursor styles.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentScrollablePanel : IEditorThemeStyleComponentScrollablePanel
{
    [JsonIgnore]
    public EditorStylePlainBox Body => body;

    [JsonIgnore]
    public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;


    [JsonInclude]
    EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();

    [JsonInclude]
    EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();
}
