/*
 * Holds the theme settings for one item in the frame animation panel: two reactive box styles, a
 * checkmark color and two icons. System.Text.Json fills the private properties, which carry
 * JsonInclude, and other code reads the same values through the public getters.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelFrameAnimationItem
{
	[JsonInclude] private EditorStyleReactiveBox body { get; set; } = new EditorStyleReactiveBox();
	/// <summary>
	/// This is a separate style from body. Both start as new EditorStyleReactiveBox objects, so a
	/// theme file that leaves out either key keeps that default instead of null.
	/// </summary>
	[JsonInclude] private EditorStyleReactiveBox body_checked { get; set; } = new EditorStyleReactiveBox();
	[JsonInclude] private NztkColor checkmark { get; set; } = NztkColor.Black;
	/// <summary>
	/// Both icons default to a new 24 by 24 GuiImage32 until the theme supplies one.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_selected { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_linked { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleReactiveBox Body => body;
	[JsonIgnore] public EditorStyleReactiveBox BodyChecked => body_checked;
	[JsonIgnore] public NztkColor Checkmark => checkmark;
	[JsonIgnore] public GuiImage32 IconSelected => icon_selected;
	[JsonIgnore] public GuiImage32 IconLinked => icon_linked;
}
