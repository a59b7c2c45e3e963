/*
 * Theme for the palette toolbar: an EditorStyleBox body plus cursor, two marquee and kebab icons.
 * Each is filled from JSON through a private property and exposed read-only.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPaletteMenu
{
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	/// <summary>
	/// Icons default to new 24 by 24 images, so any key a partial theme file omits still gives a
	/// non-null image.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_cursor { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_marquee_slide { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_marquee_float { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_kebab { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleBox Body => body;
	[JsonIgnore] public GuiImage32 IconCursor => icon_cursor;
	[JsonIgnore] public GuiImage32 IconMarqueeSlide => icon_marquee_slide;
	[JsonIgnore] public GuiImage32 IconMarqueeFloat => icon_marquee_float;
	[JsonIgnore] public GuiImage32 IconKebab => icon_kebab;
}
