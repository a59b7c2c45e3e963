/*
 * Main window footer theme: a plain box body and four icons for cursor, rect size, zoom in and
 * zoom out.
 */
using System.Text.Json.Serialization;
using System.Drawing;

namespace SpriteEditor;

internal class EditorThemeStyleMainWindowFooter
{
    [JsonIgnore]
    public EditorStylePlainBox Body => body;

    [JsonIgnore]
    public GuiImage32 IconCursor => icon_cursor;

    [JsonIgnore]
    public GuiImage32 IconRectSize => icon_rect_size;

    [JsonIgnore]
    public GuiImage32 IconZoomIn => icon_zoom_in;

    [JsonIgnore]
    public GuiImage32 IconZoomOut => icon_zoom_out;


    [JsonInclude]
    EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();

    /// <summary>
    /// Each icon defaults to a GuiImage32 built from a 24 by 24 Size, and a theme file can replace
    /// any of them by key.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_cursor { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_rect_size { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_zoom_in { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_zoom_out { get; set; } = new GuiImage32(new Size(24, 24));
}
