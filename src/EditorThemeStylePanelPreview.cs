/*
 * Splits the preview panel theme into a menu section and a body section. The serializer matches
 * JSON keys by name, so the order of keys in a theme file does not matter.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPreview
{
	[JsonInclude] private EditorThemeStylePanelPreviewMenu menu { get; set; } = new EditorThemeStylePanelPreviewMenu();
	[JsonInclude] private EditorThemeStylePanelPreviewBody body { get; set; } = new EditorThemeStylePanelPreviewBody();
	[JsonIgnore] public EditorThemeStylePanelPreviewMenu Menu => menu;
	[JsonIgnore] public EditorThemeStylePanelPreviewBody Body => body;
}
