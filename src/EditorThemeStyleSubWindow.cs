/*
 * Carries two plain-box styles, one for the window body and one for muted labels, exposed
 * read-only while JSON goes through the private properties.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleSubWindow
{
    [JsonIgnore]
    public EditorStylePlainBox Body => this.body;
    
    [JsonIgnore]
    public EditorStylePlainBox MutedLabel => this.muted_label;
    
    [JsonInclude]
    private EditorStylePlainBox body { get; set; } = new();
    
    [JsonInclude]
    private EditorStylePlainBox muted_label { get; set; } = new();
}
