/*
 * Check box theme: a reactive box style for the box and a reactive color for its text, serialized
 * through the private properties only.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentCheckBox
{
    [JsonIgnore]
    public EditorStyleReactiveBox Box => box;

    [JsonIgnore]
    public EditorStyleReactiveColor Text => text;

    [JsonInclude]
    EditorStyleReactiveBox box { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveColor text { get; set; } = new EditorStyleReactiveColor();

}
