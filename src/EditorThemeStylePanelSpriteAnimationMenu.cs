/*
 * Theme for the sprite animation toolbar: an EditorStyleBox body and six 24 by 24 icons. They
 * cover adding and deleting sprite frames, play, pause, opening the sprite animation player, and a
 * kebab menu. Each is read from JSON through its private property and handed out through a
 * JsonIgnore getter.
 */
using System.Drawing;
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimationMenu
{
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	[JsonInclude] private GuiImage32 icon_add_sprite_frame { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_delete_sprite_frames { get; set; } = new GuiImage32(new Size(24, 24));
	/// <summary>
	/// These play and pause icons are stored apart from the player menu's own play and pause icons,
	/// so a theme has to set both pairs to change the art in both toolbars.
	/// </summary>
	[JsonInclude] private GuiImage32 icon_play { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_pause { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_sprite_animation_player { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonInclude] private GuiImage32 icon_kebab { get; set; } = new GuiImage32(new Size(24, 24));
	[JsonIgnore] public EditorStyleBox Body => body;
	[JsonIgnore] public GuiImage32 IconAddSpriteFrame => icon_add_sprite_frame;
	[JsonIgnore] public GuiImage32 IconDeleteSpriteFrames => icon_delete_sprite_frames;
	[JsonIgnore] public GuiImage32 IconPlay => icon_play;
	[JsonIgnore] public GuiImage32 IconPause => icon_pause;
	[JsonIgnore] public GuiImage32 IconSpriteAnimationPlayer => icon_sprite_animation_player;
	[JsonIgnore] public GuiImage32 IconKebab => icon_kebab;
}
