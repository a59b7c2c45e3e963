/*
 * Theme for the palette's scrollable area. It holds just a plain body box and a scrollbar style,
 * the same Body and ScrollBar pair that the layer and sprite animation lists carry alongside this
 * interface.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPaletteList : IEditorThemeStyleComponentScrollablePanel
{
	[JsonInclude] private EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();
	[JsonInclude] private EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();
	[JsonIgnore] public EditorStylePlainBox Body => body;
	[JsonIgnore] public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;
}
