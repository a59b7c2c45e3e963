/*
 * Scroll bar theme: a reactive color for the thumb, a background color and an opacity for the
 * disabled state.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentScrollBar
{
    [JsonIgnore]
    public EditorStyleReactiveColor Thumb => thumb;

    [JsonIgnore]
    public BrabeniaColor Back => back;

    [JsonIgnore]
    public int DisabledOpacity => disabled_opacity;


    [JsonInclude]
    EditorStyleReactiveColor thumb { get; set; } = new EditorStyleReactiveColor();

    [JsonInclude]
    BrabeniaColor back { get; set; } = BrabeniaColor.White;

    /// <summary>
    /// Defaults to 128. Nothing here clamps it, so whatever integer the JSON holds is returned
    /// unchanged.
    /// </summary>
    [JsonInclude]
    int disabled_opacity { get; set; } = 128;
}
