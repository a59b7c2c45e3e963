/*
 * Frame animation menu theme: a box body plus ten icons for new frame, delete frames, play, stop,
 * prev, next, first, last, onion skin and kebab. Each icon is a private JSON member with a public
 * read-only getter that the serializer ignores. Each defaults to its own GuiImage32 built from a
 * 24 by 24 Size.
 */
using System.Text.Json.Serialization;
using System.Drawing;

namespace SpriteEditor;

internal class EditorThemeStylePanelFrameAnimationMenu
{
    [JsonIgnore]
    public EditorStyleBox Body => body;

    [JsonIgnore]
    public GuiImage32 IconNewFrame => icon_new_frame;

    [JsonIgnore]
    public GuiImage32 IconDeleteFrames => icon_delete_frames;

    [JsonIgnore]
    public GuiImage32 IconPlay => icon_play;

    [JsonIgnore]
    public GuiImage32 IconStop => icon_stop;

    [JsonIgnore]
    public GuiImage32 IconPrev => icon_prev;

    [JsonIgnore]
    public GuiImage32 IconNext => icon_next;

    [JsonIgnore]
    public GuiImage32 IconFirst => icon_first;

    [JsonIgnore]
    public GuiImage32 IconLast => icon_last;

    [JsonIgnore]
    public GuiImage32 IconOnionSkin => icon_onion_skin;

    [JsonIgnore]
    public GuiImage32 IconKebab => icon_kebab;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();

    /// <summary>
    /// A theme file needs only the icon keys it changes. Any missing key keeps this default,
    /// because deserialization starts from a new instance with these initializers already run.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_new_frame { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_delete_frames { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_play { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_stop { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_prev { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_next { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_first { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_last { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_onion_skin { get; set; } = new GuiImage32(new Size(24, 24));

    /// <summary>
    /// A new icon here needs both a [JsonInclude] private property and a [JsonIgnore] getter.
    /// Without the first the value is not loaded; without the second it is also written under a
    /// second, PascalCase key.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_kebab { get; set; } = new GuiImage32(new Size(24, 24));
}
