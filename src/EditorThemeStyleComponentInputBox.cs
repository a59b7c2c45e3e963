/*
 * Input box theme: reactive boxes for the body and handle, a reactive color for the up/down part
 * and an up/down icon. The public getters only expose the private JSON-backed properties.
 */
using System.Drawing;
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentInputBox
{
    [JsonIgnore]
    public EditorStyleReactiveBox Body => body;

    [JsonIgnore]
    public EditorStyleReactiveBox Handle => handle;

    [JsonIgnore]
    public EditorStyleReactiveColor UpDown => updown;

    [JsonIgnore]
    public GuiImage32 IconUpdown => icon_updown;


    [JsonInclude]
    EditorStyleReactiveBox body { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox handle { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveColor updown { get; set; } = new EditorStyleReactiveColor();

    /// <summary>
    /// The icon defaults to a GuiImage32 made from a 24 by 24 Size.
    /// </summary>
    [JsonInclude]
    GuiImage32 icon_updown { get; set; } = new GuiImage32(new Size(24, 24));

}
