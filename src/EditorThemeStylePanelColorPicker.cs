/*
 * Color picker panel theme, holding only a body box style.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelColorPicker
{
    [JsonIgnore]
    public EditorStyleBox Body => body;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();
}
