/*
 * Wraps a single plain-box body style, which JSON reads and writes through its private property
 * only.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelToolOption
{
    [JsonIgnore]
    public EditorStylePlainBox Body => this.body;

    [JsonInclude]
    private EditorStylePlainBox body { get; set; } = new();
}
