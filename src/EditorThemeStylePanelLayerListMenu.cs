/*
 * Theme for the layer list toolbar: an EditorStyleBox body and six icons for its actions, which
 * are creating layers and folders, deleting, merging down, locking transparency and clipping. Each
 * private property is the serialized form, and the public getter beside it is what other code
 * reads.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelLayerListMenu
{
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	/// <summary>
	/// Every icon starts as a new 24 by 24 GuiImage32, which stays in place when the theme JSON has
	/// no key for it.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_new_layer { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_new_folder { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_delete_layers { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_merge_down { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_lock_transparent { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_clipping { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleBox Body => body;
	[JsonIgnore] public GuiImage32 IconNewLayer => icon_new_layer;
	[JsonIgnore] public GuiImage32 IconNewFolder => icon_new_folder;
	[JsonIgnore] public GuiImage32 IconDeleteLayers => icon_delete_layers;
	[JsonIgnore] public GuiImage32 IconMergeDown => icon_merge_down;
	[JsonIgnore] public GuiImage32 IconLockTransparent => icon_lock_transparent;
	[JsonIgnore] public GuiImage32 IconClipping => icon_clipping;
}
