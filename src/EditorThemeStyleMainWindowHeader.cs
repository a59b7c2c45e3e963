/*
 * Main window header theme: a box body and nine icons for new, open, save, undo, redo, grid
 * visible, grid snap, grid size and bg visible. As in the other theme classes, the private
 * properties are the JSON members and the serializer skips the public getters.
 */
using System.Text.Json.Serialization;
using System.Drawing;

namespace SpriteEditor;

internal class EditorThemeStyleMainWindowHeader
{
    [JsonIgnore]
    public EditorStyleBox Body => body;

    [JsonIgnore]
    public GuiImage32 IconNew => icon_new;

    [JsonIgnore]
    public GuiImage32 IconOpen => icon_open;

    [JsonIgnore]
    public GuiImage32 IconSave => icon_save;

    [JsonIgnore]
    public GuiImage32 IconUndo => icon_undo;

    [JsonIgnore]
    public GuiImage32 IconRedo => icon_redo;

    [JsonIgnore]
    public GuiImage32 IconGridVisible => icon_grid_visible;

    [JsonIgnore]
    public GuiImage32 IconGridSnap => icon_grid_snap;

    [JsonIgnore]
    public GuiImage32 IconGridSize => icon_grid_size;

    [JsonIgnore]
    public GuiImage32 IconBgVisible => icon_bg_visible;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();

    /// <summary>
    /// Every icon here starts as its own 24 by 24 GuiImage32, so the nine defaults are separate
    /// objects rather than one shared image.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_new { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_open { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_save { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_undo { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_redo { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_grid_visible { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_grid_snap { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_grid_size { get; set; } = new GuiImage32(new Size(24, 24));

    [JsonInclude]
    GuiImage32 icon_bg_visible { get; set; } = new GuiImage32(new Size(24, 24));
}
