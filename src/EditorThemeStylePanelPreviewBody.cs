/*
 * Wraps the preview area's single plain box style, so the panel's body section serializes as an
 * object with one body member.
 */
using System.Text.Json.Serialization;
namespace SpriteEditor;

internal class EditorThemeStylePanelPreviewBody
{
	[JsonInclude] private EditorStylePlainBox body { get; set; } = new EditorStylePlainBox();
	[JsonIgnore] public EditorStylePlainBox Body => body;
}
