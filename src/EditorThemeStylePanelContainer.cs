/*
 * Panel container theme, holding only a reactive box style for its separator.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelContainer
{
    [JsonIgnore]
    public EditorStyleReactiveBox Separator => separator;


    [JsonInclude]
    EditorStyleReactiveBox separator { get; set; } = new EditorStyleReactiveBox();
}
