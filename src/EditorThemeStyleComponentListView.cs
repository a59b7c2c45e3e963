/*
 * List view theme, one of the classes implementing IEditorThemeStyleComponentScrollablePanel. It
 * has the same plain box body and scroll bar as EditorThemeStyleComponentScrollablePanel, plus a
 * reactive box for each item and a cursor color.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentListView : IEditorThemeStyleComponentScrollablePanel
{
    [JsonIgnore]
    public EditorStylePlainBox Body => body;

    [JsonIgnore]
    public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;

    [JsonIgnore]
    public EditorStyleReactiveBox Item => item;

    [JsonIgnore]
    public BrabeniaColor Cursor => cursor;


    [JsonInclude]
    EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();

    [JsonInclude]
    EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();

    [JsonInclude]
    EditorStyleReactiveBox item { get; set; } = new EditorStyleReactiveBox();

    /// <summary>
    /// The cursor color is BrabeniaColor.Red when the theme JSON has no cursor key.
    /// </summary>
    [JsonInclude]
    BrabeniaColor cursor { get; set; } = BrabeniaColor.Red;

}
