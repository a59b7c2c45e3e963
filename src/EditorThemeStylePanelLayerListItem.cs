/*
 * Theme data for one row of the layer list. It holds two reactive box styles, checkmark and
 * clipping colors, single icons for selection, visibility, folder state and transparency lock, and
 * an array of layer icons. Each value is set from JSON through a private property and read through
 * a matching JsonIgnore getter.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelLayerListItem
{
	[JsonInclude] private EditorStyleReactiveBox body { get; set; } = new EditorStyleReactiveBox();
	[JsonInclude] private EditorStyleReactiveBox body_checked { get; set; } = new EditorStyleReactiveBox();
	/// <summary>
	/// Both colors default to NztkColor.Black when the theme has no value for them.
	/// </summary>
	[JsonInclude] private NztkColor checkmark { get; set; } = NztkColor.Black;
	[JsonInclude] private NztkColor clipping { get; set; } = NztkColor.Black;
	/// <summary>
	/// Each single icon defaults to a new 24 by 24 GuiImage32, so a theme that is missing a key
	/// still yields an image of that size.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_selected { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_visible { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_invisible { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_folder_closed { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_folder_open { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_lock_transparent { get; set; } = new GuiImage32(new Size(24, 24));
	/// <summary>
	/// Defaults to an empty array rather than null, so with no theme entry IconLayerIcons has
	/// Length 0. Callers that pick an entry by index must check the length first: index 2 on a
	/// two-element array throws IndexOutOfRangeException.
	/// </summary>
	[JsonInclude] private GuiImage32[] icon_layer_icons { get; set; } = System.Array.Empty<GuiImage32>();
	[JsonIgnore] public EditorStyleReactiveBox Body => body;
	[JsonIgnore] public EditorStyleReactiveBox BodyChecked => body_checked;
	[JsonIgnore] public NztkColor Checkmark => checkmark;
	[JsonIgnore] public NztkColor Clipping => clipping;
	[JsonIgnore] public GuiImage32 IconSelected => icon_selected;
	[JsonIgnore] public GuiImage32 IconVisible => icon_visible;
	[JsonIgnore] public GuiImage32 IconInvisible => icon_invisible;
	[JsonIgnore] public GuiImage32 IconFolderClosed => icon_folder_closed;
	[JsonIgnore] public GuiImage32 IconFolderOpen => icon_folder_open;
	[JsonIgnore] public GuiImage32 IconLockTransparent => icon_lock_transparent;
	[JsonIgnore] public GuiImage32[] IconLayerIcons => icon_layer_icons;
}
