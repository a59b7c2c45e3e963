/*
 * Top of the panel theme tree, with one style object for each editor panel, from the container and
 * canvas editor to the tool, color, palette, layer, animation and preview panels. Deserializing a
 * theme fills this object and, through the nested classes, every icon, color and box below it. Any
 * panel whose key is missing keeps the default created here.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelRoot
{
	/// <summary>
	/// Each panel style is created in its initializer, so the getters do not return null for a
	/// panel the theme leaves out. Callers can therefore chain reads such as
	/// LayerList.List.Item.Checkmark without null checks at each step.
	/// </summary>
	[JsonInclude] private EditorThemeStylePanelContainer container { get; set; } = new EditorThemeStylePanelContainer();
	[JsonInclude] private EditorThemeStylePanelCanvasEdit canvas_edit { get; set; } = new EditorThemeStylePanelCanvasEdit();
	[JsonInclude] private EditorThemeStylePanelToolMenu tool_menu { get; set; } = new EditorThemeStylePanelToolMenu();
	[JsonInclude] private EditorThemeStylePanelToolOption tool_option { get; set; } = new EditorThemeStylePanelToolOption();
	[JsonInclude] private EditorThemeStylePanelColorPicker color_picker { get; set; } = new EditorThemeStylePanelColorPicker();
	[JsonInclude] private EditorThemeStylePanelPalette palette { get; set; } = new EditorThemeStylePanelPalette();
	[JsonInclude] private EditorThemeStylePanelLayerList layer_list { get; set; } = new EditorThemeStylePanelLayerList();
	[JsonInclude] private EditorThemeStylePanelFrameAnimation frame_animation { get; set; } = new EditorThemeStylePanelFrameAnimation();
	[JsonInclude] private EditorThemeStylePanelSpriteAnimation sprite_animation { get; set; } = new EditorThemeStylePanelSpriteAnimation();
	[JsonInclude] private EditorThemeStylePanelSpriteAnimationPlayer sprite_animation_player { get; set; } = new EditorThemeStylePanelSpriteAnimationPlayer();
	[JsonInclude] private EditorThemeStylePanelPreview preview { get; set; } = new EditorThemeStylePanelPreview();
	[JsonInclude] public EditorThemeStylePanelContainer Container => container;
	/// <summary>
	/// These getters are JsonIgnore so each panel is written once, under its private name such as
	/// layer_list, and not a second time under the getter name.
	/// </summary>
	[JsonIgnore] public EditorThemeStylePanelCanvasEdit CanvasEdit => canvas_edit;
	[JsonIgnore] public EditorThemeStylePanelToolMenu ToolMenu => tool_menu;
	[JsonIgnore] public EditorThemeStylePanelToolOption ToolOption => tool_option;
	[JsonIgnore] public EditorThemeStylePanelColorPicker ColorPicker => color_picker;
	[JsonIgnore] public EditorThemeStylePanelPalette Palette => palette;
	[JsonIgnore] public EditorThemeStylePanelLayerList LayerList => layer_list;
	[JsonIgnore] public EditorThemeStylePanelFrameAnimation FrameAnimation => frame_animation;
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimation SpriteAnimation => sprite_animation;
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimationPlayer SpriteAnimationPlayer => sprite_animation_player;
	[JsonIgnore] public EditorThemeStylePanelPreview Preview => preview;
}
