
/*
 * Holds a box's background, border and text colours plus an opacity for its disabled look, all
 * fixed once constructed because only the class can set them.
 */
namespace SpriteEditor;

internal class EditorStylePlainBox
{
    public BrabeniaColor Back => this.back;
    public BrabeniaColor Border => this.border;
    public BrabeniaColor Text => this.text;
    public int DisabledOpacity => this.disabled_opacity;

    private BrabeniaColor back { get; set; } = BrabeniaColor.White;
    
    private BrabeniaColor border { get; set; } = BrabeniaColor.Black;
    
    private BrabeniaColor text { get; set; } = BrabeniaColor.Black;
    
    private int disabled_opacity { get; set; } = 128;

    public EditorStylePlainBox(BrabeniaColor back, BrabeniaColor border, BrabeniaColor text, int disabled_opacity)
    {
        this.back = back;
        this.border = border;
        this.text = text;
        this.disabled_opacity = disabled_opacity;
    }

    /// <summary>
    /// Keeps the initializer defaults: white background, black border and text, and disabled
    /// opacity 128.
    /// </summary>
    public EditorStylePlainBox()
    {
    }
}
