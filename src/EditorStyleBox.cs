/*
 * Holds one box state's background, border and text colours, which only the class itself can
 * change after construction. A parameterless instance, or one read from JSON that lacks some keys,
 * keeps a white background with black border and text.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

/// <summary>
/// Background, border and text colours, serialized through the private properties.
/// </summary>
internal class EditorStyleBox
{
    public BrabeniaColor Back => this.back;
    public BrabeniaColor Border => this.border;
    public BrabeniaColor Text => this.text;

    [JsonInclude]
    private BrabeniaColor back { get; set; } = BrabeniaColor.White;
    
    [JsonInclude]
    private BrabeniaColor border { get; set; } = BrabeniaColor.Black;
    
    [JsonInclude]
    private BrabeniaColor text { get; set; } = BrabeniaColor.Black;

    public EditorStyleBox(BrabeniaColor back, BrabeniaColor border, BrabeniaColor text)
    {
        this.back = back;
        this.border = border;
        this.text = text;
    }

    public EditorStyleBox()
    {
    }
}
