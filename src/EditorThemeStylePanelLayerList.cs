/*
 * Groups the layer list panel's theme into header, menu and list sections, each a nested style
 * object filled from its own JSON key. The getters are JsonIgnore, so each section is written
 * once, under its private name.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelLayerList
{
	[JsonInclude] private EditorThemeStylePanelLayerListHeader header { get; set; } = new EditorThemeStylePanelLayerListHeader();
	[JsonInclude] private EditorThemeStylePanelLayerListMenu menu { get; set; } = new EditorThemeStylePanelLayerListMenu();
	[JsonInclude] private EditorThemeStylePanelLayerListList list { get; set; } = new EditorThemeStylePanelLayerListList();
	[JsonIgnore] public EditorThemeStylePanelLayerListHeader Header => header;
	[JsonIgnore] public EditorThemeStylePanelLayerListMenu Menu => menu;
	[JsonIgnore] public EditorThemeStylePanelLayerListList List => list;
}
