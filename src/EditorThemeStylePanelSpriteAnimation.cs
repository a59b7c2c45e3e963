/*
 * Groups the sprite animation panel theme into its toolbar menu and its scrollable frame list. The
 * private properties are serialized, while Menu and List are exposed read-only.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimation
{
	[JsonInclude] private EditorThemeStylePanelSpriteAnimationMenu menu { get; set; } = new EditorThemeStylePanelSpriteAnimationMenu();
	[JsonInclude] private EditorThemeStylePanelSpriteAnimationList list { get; set; } = new EditorThemeStylePanelSpriteAnimationList();
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimationMenu Menu => menu;
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimationList List => list;
}
