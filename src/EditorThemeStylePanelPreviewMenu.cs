/*
 * Theme for the preview toolbar. Unlike the other menu styles here, it uses an EditorStylePlainBox
 * body, along with zoom in and zoom out icons that default to 24 by 24 images.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPreviewMenu
{
	[JsonInclude] private EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();
	[JsonInclude] private GuiImage32 icon_zoom_in { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_zoom_out { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStylePlainBox Body => body;
	[JsonIgnore] public GuiImage32 IconZoomIn => icon_zoom_in;
	[JsonIgnore] public GuiImage32 IconZoomOut => icon_zoom_out;
}
