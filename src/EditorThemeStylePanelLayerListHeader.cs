/*
 * Theme for the layer list header, holding a single EditorStyleBox that is read through Body.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelLayerListHeader
{
	[JsonInclude] private EditorStyleBox body { get; set; } = new EditorStyleBox();
	[JsonIgnore] public EditorStyleBox Body => body;
}
