/*
 * Theme for the sprite animation player toolbar: an EditorStyleBox body with play, pause, zoom in,
 * zoom out and kebab icons. Each is a private property filled from JSON, behind a read-only
 * getter.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimationPlayerMenu
{
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	/// <summary>
	/// These icons are independent of the same-named ones in the sprite animation and preview
	/// menus, so changing one theme key leaves the others as they were.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_play { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_pause { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_zoom_in { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_zoom_out { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_kebab { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleBox Body => body;
	[JsonIgnore] public GuiImage32 IconPlay => icon_play;
	[JsonIgnore] public GuiImage32 IconPause => icon_pause;
	[JsonIgnore] public GuiImage32 IconZoomIn => icon_zoom_in;
	[JsonIgnore] public GuiImage32 IconZoomOut => icon_zoom_out;
	[JsonIgnore] public GuiImage32 IconKebab => icon_kebab;
}
