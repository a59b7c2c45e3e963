
namespace SpriteEditor;

/// <summary>
/// Background, border and text colours. The private properties carry no JsonInclude, so
/// System.Text.Json neither writes nor reads them and a loaded box keeps the defaults.
/// </summary>
internal class EditorStyleBox
{
    public BrabeniaColor Back => this.back;
    public BrabeniaColor Border => this.border;
    public BrabeniaColor Text => this.text;

    private BrabeniaColor back { get; set; } = BrabeniaColor.White;
    
    private BrabeniaColor border { get; set; } = BrabeniaColor.Black;
    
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
