/*
 * Holds the tool menu panel's body style and fifteen tool icons, none replaceable from outside the
 * class. JSON carries only the private properties, and the public read-only accessors are ignored.
 * Each icon starts as a fresh 24 by 24 image and the body as a default box, so a theme missing any
 * of these keys still yields non-null values. Each construction allocates fifteen images.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStylePanelToolMenu
{
    [JsonIgnore]
    public EditorStyleBox Body => this.body;
    
    [JsonIgnore]
    public GuiImage32 IconPen => this.icon_pen;
    
    [JsonIgnore]
    public GuiImage32 IconDrawLine => this.icon_draw_line;
    
    [JsonIgnore]
    public GuiImage32 IconDrawRect => this.icon_draw_rect;
    
    [JsonIgnore]
    public GuiImage32 IconBucket => this.icon_bucket;
    
    [JsonIgnore]
    public GuiImage32 IconRectMarquee => this.icon_rect_marquee;
    
    /// <summary>
    /// This accessor reads icon_eyedropper, so the JSON key for this icon is that private name, not
    /// the accessor's.
    /// </summary>
    [JsonIgnore]
    public GuiImage32 IconGridEyedropper => this.icon_eyedropper;
    
    [JsonIgnore]
    public GuiImage32 IconDrawEllipse => this.icon_draw_ellipse;
    
    [JsonIgnore]
    public GuiImage32 IconHand => this.icon_hand;
    
    [JsonIgnore]
    public GuiImage32 IconZoom => this.icon_zoom;
    
    [JsonIgnore]
    public GuiImage32 IconMagicWand => this.icon_magic_wand;

    [JsonIgnore]
    public GuiImage32 IconMove => this.icon_move;

    [JsonIgnore]
    public GuiImage32 IconEraser => this.icon_eraser;

    [JsonIgnore]
    public GuiImage32 IconMarqueePen => this.icon_marquee_pen;
    
    [JsonIgnore]
    public GuiImage32 IconFillRect => this.icon_fill_rect;
    
    [JsonIgnore]
    public GuiImage32 IconFillEllipse => this.icon_fill_ellipse;

    /// <summary>
    /// Defaults to a white background with black border and text when the theme omits it.
    /// </summary>
    [JsonInclude]
    private EditorStyleBox body { get; set; } = new();

    /// <summary>
    /// Every icon initializer repeats the same 24 by 24 size, so changing the default size means
    /// editing all fifteen of them.
    /// </summary>
    [JsonInclude]
    private GuiImage32 icon_pen { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_draw_line { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_draw_rect { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_bucket { get; set; } = new(new Size(24, 24));

    [JsonInclude]
    private GuiImage32 icon_rect_marquee { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_eyedropper { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_draw_ellipse { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_hand { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_zoom { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_magic_wand { get; set; } = new(new Size(24, 24));

    [JsonInclude]
    private GuiImage32 icon_move { get; set; } = new(new Size(24, 24));

    [JsonInclude]
    private GuiImage32 icon_eraser { get; set; } = new(new Size(24, 24));

    [JsonInclude]
    private GuiImage32 icon_marquee_pen { get; set; } = new(new Size(24, 24));
    
    [JsonInclude]
    private GuiImage32 icon_fill_rect { get; set; } = new(new Size(24, 24));

    [JsonInclude]
    private GuiImage32 icon_fill_ellipse { get; set; } = new(new Size(24, 24));
}
