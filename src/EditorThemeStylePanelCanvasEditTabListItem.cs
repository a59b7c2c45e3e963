/*
 * Style of one canvas tab: the tab body and its close button each get a reactive box style of
 * their own.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelCanvasEditTabListItem
{
    [JsonIgnore]
    public EditorStyleReactiveBox Body => body;

    [JsonIgnore]
    public EditorStyleReactiveBox CloseButton => close_button;


    [JsonInclude]
    EditorStyleReactiveBox body { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox close_button { get; set; } = new EditorStyleReactiveBox();
}
