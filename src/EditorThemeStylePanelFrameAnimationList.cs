/*
 * Frame list theme, implementing IEditorThemeStyleComponentScrollablePanel like the list view: a
 * plain body, a scroll bar, a frame item style and a cursor color.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelFrameAnimationList : IEditorThemeStyleComponentScrollablePanel
{
    [JsonIgnore]
    public EditorStylePlainBox Body => body;

    [JsonIgnore]
    public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;

    [JsonIgnore]
    public EditorThemeStylePanelFrameAnimationItem Item => item;

    [JsonIgnore]
    public BrabeniaColor Cursor => cursor;


    [JsonInclude]
    EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();

    [JsonInclude]
    EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();

    /// <summary>
    /// Unlike the list view, items use the frame animation item type rather than a reactive box.
    /// </summary>
    [JsonInclude]
    EditorThemeStylePanelFrameAnimationItem item { get; set; } = new EditorThemeStylePanelFrameAnimationItem();

    /// <summary>
    /// Defaults to BrabeniaColor.Red if the theme omits cursor.
    /// </summary>
    [JsonInclude]
    BrabeniaColor cursor { get; set; } = BrabeniaColor.Red;
}
