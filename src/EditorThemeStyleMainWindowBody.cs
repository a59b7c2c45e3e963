/*
 * Main window body theme, holding a single box style.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleMainWindowBody
{
    [JsonIgnore]
    public EditorStyleBox Body => body;


    [JsonInclude]
    EditorStyleBox body { get; set; } = new EditorStyleBox();
}
