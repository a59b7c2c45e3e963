/*
 * Canvas tab list theme: a box body, a per-tab item style with its own close button, and a cursor
 * color.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelCanvasEditTabList
{
    [JsonIgnore]
    public EditorStyleBox Body => body;

    [JsonIgnore]
    public EditorThemeStylePanelCanvasEditTabListItem Item => item;

    [JsonIgnore]
    public BrabeniaColor Cursor => cursor;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();

    [JsonInclude]
    EditorThemeStylePanelCanvasEditTabListItem item { get; set; } = new EditorThemeStylePanelCanvasEditTabListItem();

    /// <summary>
    /// The cursor color defaults to BrabeniaColor.Red.
    /// </summary>
    [JsonInclude]
    BrabeniaColor cursor { get; set; } = BrabeniaColor.Red;
}
