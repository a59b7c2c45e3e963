/*
 * Theme for the sprite animation player panel, pairing its toolbar menu with an EditorStyleBox for
 * the body. Here the body is a box style used directly, not a nested class.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimationPlayer
{
	[JsonInclude] private EditorThemeStylePanelSpriteAnimationPlayerMenu menu { get; set; } = new EditorThemeStylePanelSpriteAnimationPlayerMenu();
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimationPlayerMenu Menu => menu;
	[JsonIgnore] public EditorStyleBox Body => body;
}
