/*
 * Groups the palette panel theme into a menu section and a scrollable list section. Only the
 * private menu and list properties are serialized; Menu and List give read access.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPalette
{
	[JsonInclude] private EditorThemeStylePanelPaletteMenu menu { get; set; } = new EditorThemeStylePanelPaletteMenu();
	[JsonInclude] private EditorThemeStylePanelPaletteList list { get; set; } = new EditorThemeStylePanelPaletteList();
	[JsonIgnore] public EditorThemeStylePanelPaletteMenu Menu => menu;
	[JsonIgnore] public EditorThemeStylePanelPaletteList List => list;
}
