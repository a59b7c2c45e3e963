/*
 * Theme for the sprite animation panel's scrollable list, mirroring the layer list with a plain
 * body box, a scrollbar, a per-entry item style and a cursor color. It implements
 * IEditorThemeStyleComponentScrollablePanel.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelSpriteAnimationList : IEditorThemeStyleComponentScrollablePanel
{
	[JsonInclude] private EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();
	[JsonInclude] private EditorThemeStyleComponentScrollBar scrollbar { get; set; } = new EditorThemeStyleComponentScrollBar();
	[JsonInclude] private EditorThemeStylePanelSpriteAnimationItem item { get; set; } = new EditorThemeStylePanelSpriteAnimationItem();
	/// <summary>
	/// Red is the fallback cursor color when a theme file has no cursor key for this list.
	/// </summary>
	[JsonInclude] private NztkColor cursor { get; set; } = NztkColor.Red;
	[JsonIgnore] public EditorStylePlainBox Body => body;
	[JsonIgnore] public EditorThemeStyleComponentScrollBar ScrollBar => scrollbar;
	[JsonIgnore] public EditorThemeStylePanelSpriteAnimationItem Item => item;
	[JsonIgnore] public NztkColor Cursor => cursor;
}
