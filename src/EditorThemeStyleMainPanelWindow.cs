/*
 * Panel window theme: a box style for the body and a reactive box for the title bar, both
 * serialized through private properties.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleMainPanelWindow
{
    [JsonIgnore]
    public EditorStyleBox Body => body;

    [JsonIgnore]
    public EditorStyleReactiveBox TitleBar => title_bar;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();

    [JsonInclude]
    EditorStyleReactiveBox title_bar { get; set; } = new EditorStyleReactiveBox();
}
