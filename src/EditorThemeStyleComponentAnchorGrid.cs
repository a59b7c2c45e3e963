/*
 * Holds the anchor grid's theme values: a reactive box style for its buttons and four arrow icons.
 * Only the private snake_case properties are read from and written to JSON. The public getters
 * carry [JsonIgnore], so each value is stored under one key.
 */
using System.Text.Json.Serialization;
using System.Drawing;

namespace SpriteEditor;

internal class EditorThemeStyleComponentAnchorGrid
{
    [JsonIgnore]
    public EditorStyleReactiveBox Button => button;

    [JsonIgnore]
    public GuiImage32 IconArrowLeft => icon_arrow_left;

    [JsonIgnore]
    public GuiImage32 IconArrowUp => icon_arrow_up;

    [JsonIgnore]
    public GuiImage32 IconArrowRight => icon_arrow_right;

    [JsonIgnore]
    public GuiImage32 IconArrowDown => icon_arrow_down;

    [JsonInclude]
    EditorStyleReactiveBox button { get; set; } = new EditorStyleReactiveBox();

    /// <summary>
    /// Every icon starts as a GuiImage32 built from a 24 by 24 Size, so a theme file without this
    /// key keeps that default.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_arrow_left { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_arrow_up { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_arrow_right { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_arrow_down { get; set; } = new GuiImage32(new Size(24, 24));
}
