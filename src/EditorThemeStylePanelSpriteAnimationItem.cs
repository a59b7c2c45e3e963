/*
 * Theme for one entry in the sprite animation list, with the same shape as the frame animation
 * item: two reactive boxes, a checkmark color defaulting to black, and selected and linked icons.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimationItem
{
	[JsonInclude] private EditorStyleReactiveBox body { get; set; } = new EditorStyleReactiveBox();
	/// <summary>
	/// This is its own box style, separate from body. Like every member here, it defaults to a new
	/// instance when the JSON omits it.
	/// </summary>
	[JsonInclude] private EditorStyleReactiveBox body_checked { get; set; } = new EditorStyleReactiveBox();
	[JsonInclude] private NztkColor checkmark { get; set; } = NztkColor.Black;
	[JsonInclude] private GuiImage32 icon_selected { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_linked { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleReactiveBox Body => body;
	[JsonIgnore] public EditorStyleReactiveBox BodyChecked => body_checked;
	[JsonIgnore] public NztkColor Checkmark => checkmark;
	[JsonIgnore] public GuiImage32 IconSelected => icon_selected;
	[JsonIgnore] public GuiImage32 IconLinked => icon_linked;
}
