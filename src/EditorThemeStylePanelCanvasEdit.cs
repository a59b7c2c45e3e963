/*
 * Canvas edit panel theme: a plain box body, a scroll bar, and a tab list whose body, items and
 * cursor are set in EditorThemeStylePanelCanvasEditTabList.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelCanvasEdit
{
    [JsonIgnore]
    public EditorStylePlainBox Body => body;

    [JsonIgnore]
    public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;

    [JsonIgnore]
    public EditorThemeStylePanelCanvasEditTabList TabList => tab_list;

    [JsonInclude]
    EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();

    /// <summary>
    /// This scroll bar instance is separate from the ones in list views and scrollable panels, so a
    /// theme sets it on its own.
    /// </summary>
    [JsonInclude]
    EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();

    [JsonInclude]
    EditorThemeStylePanelCanvasEditTabList tab_list { get; set; } = new EditorThemeStylePanelCanvasEditTabList();

}
