/*
 * Menu bar theme: a box style for the body, a reactive box for items, and plain colors for the
 * arrow, check mark and separator. Combo box lists reuse this type with a separate instance.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentMenuBar
{
    [JsonIgnore]
    public EditorStyleBox Body => body;

    [JsonIgnore]
    public EditorStyleReactiveBox Item => item;

    [JsonIgnore]
    public BrabeniaColor Arrow => arrow;

    [JsonIgnore]
    public BrabeniaColor Checkmark => checkmark;

    [JsonIgnore]
    public BrabeniaColor Separator => separator;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();

    [JsonInclude]
    EditorStyleReactiveBox item { get; set; } = new EditorStyleReactiveBox();

    /// <summary>
    /// The arrow, check mark and separator colors all default to BrabeniaColor.Black.
    /// </summary>
    [JsonInclude]
    BrabeniaColor arrow { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    BrabeniaColor checkmark { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    BrabeniaColor separator { get; set; } = BrabeniaColor.Black;
}
