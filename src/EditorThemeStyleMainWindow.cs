/*
 * Main window theme, split into body, header and footer sections. Each is a nested class whose
 * private properties form a nested JSON object under body, header or footer.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleMainWindow
{
    [JsonIgnore]
    public EditorThemeStyleMainWindowBody Body => body;

    [JsonIgnore]
    public EditorThemeStyleMainWindowHeader Header => header;

    [JsonIgnore]
    public EditorThemeStyleMainWindowFooter Footer => footer;


    [JsonInclude]
    EditorThemeStyleMainWindowBody body { get; set; } = new EditorThemeStyleMainWindowBody();

    [JsonInclude]
    EditorThemeStyleMainWindowHeader header { get; set; } = new EditorThemeStyleMainWindowHeader();

    [JsonInclude]
    EditorThemeStyleMainWindowFooter footer { get; set; } = new EditorThemeStyleMainWindowFooter();
}
