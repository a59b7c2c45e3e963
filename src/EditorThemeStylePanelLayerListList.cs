/*
 * Theme for the scrollable list area of the layer panel: a plain body box, the scrollbar style,
 * the per-row item style and a cursor color. It implements
 * IEditorThemeStyleComponentScrollablePanel, so it can be passed wherever that interface is taken.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelLayerListList : IEditorThemeStyleComponentScrollablePanel
{
	[JsonInclude] private EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();
	[JsonInclude] private EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();
	[JsonInclude] private EditorThemeStylePanelLayerListItem item { get; set; } = new EditorThemeStylePanelLayerListItem();
	/// <summary>
	/// Defaults to NztkColor.Red when the theme gives no cursor value.
	/// </summary>
	[JsonInclude] private NztkColor cursor { get; set; } = NztkColor.Red;
	[JsonIgnore] public EditorStylePlainBox Body => body;
	[JsonIgnore] public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;
	[JsonIgnore] public EditorThemeStylePanelLayerListItem Item => item;
	[JsonIgnore] public NztkColor Cursor => cursor;
}
