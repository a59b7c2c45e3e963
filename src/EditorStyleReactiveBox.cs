/*
 * Stores twelve box styles, one for each combination of hovered-or-pressed, selected and focused,
 * and picks the one for the current interaction flags through Get. The JSON form carries the
 * private abbreviated properties plus disabled_opacity, while every public accessor is marked
 * ignored so nothing is written twice. Each state starts as a fresh default box, so a state
 * missing from JSON keeps white, black and black.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorStyleReactiveBox
{
    [JsonIgnore]
    public EditorStyleBox Normal => this.normal;

    [JsonIgnore]
    public EditorStyleBox Hovered => this.hvr;

    [JsonIgnore]
    public EditorStyleBox Pressed => this.prs;

    [JsonIgnore]
    public EditorStyleBox Selected => this.sel;
    
    [JsonIgnore]
    public EditorStyleBox SelectedHovered => this.sel_hvr;

    [JsonIgnore]
    public EditorStyleBox SelectedPressed => this.sel_prs;

    [JsonIgnore]
    public EditorStyleBox Focused => this.fcs;
    
    [JsonIgnore]
    public EditorStyleBox FocusedHovered => this.fcs_hvr;

    [JsonIgnore]
    public EditorStyleBox FocusedPressed => this.fcs_prs;
    
    [JsonIgnore]
    public EditorStyleBox FocusedSelected => this.fcs_sel;
    
    [JsonIgnore]
    public EditorStyleBox FocusedSelectedHovered => this.fcs_sel_hvr;

    [JsonIgnore]
    public EditorStyleBox FocusedSelectedPressed => this.fcs_sel_prs;

    [JsonIgnore]
    public int DisabledOpacity => this.disabled_opacity;

    [JsonInclude]
    private EditorStyleBox normal { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox hvr { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox prs { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox sel { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox sel_hvr { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox sel_prs { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox fcs { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox fcs_hvr { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox fcs_prs { get; set; } = new();
    
    [JsonInclude]
    private EditorStyleBox fcs_sel { get; set; } = new();
    
    [JsonInclude]
    private EditorStyleBox fcs_sel_hvr { get; set; } = new();

    [JsonInclude]
    private EditorStyleBox fcs_sel_prs { get; set; } = new();

    [JsonInclude]
    private int disabled_opacity { get; set; } = 128;

    /// <summary>
    /// Builds an index from 0 to 11: hover gives 1, pressed overwrites it with 2 so pressing wins
    /// over hovering, selected adds 3 and focused adds 6. Example: hover, pressed and focused
    /// without selection gives 2 + 6 = 8, the focused pressed style; hover with selection alone
    /// gives 1 + 3 = 4, the selected hovered style.
    /// </summary>
    public EditorStyleBox Get(bool hover, bool pressed, bool selected, bool focused)
    {
        var num = 0;
        
        if (hover) num = 1;
        if (pressed) num = 2;
        if (selected) num += 3;
        if (focused) num += 6;
        
        switch (num)
        {
            case 0:
                return this.normal;
            case 1:
                return this.hvr;
            case 2:
                return this.prs;
            case 3:
                return this.sel;
            case 4:
                return this.sel_hvr;
            case 5:
                return this.sel_prs;
            case 6:
                return this.fcs;
            case 7:
                return this.fcs_hvr;
            case 8:
                return this.fcs_prs;
            case 9:
                return this.fcs_sel;
            case 10:
                return this.fcs_sel_hvr;
            case 11:
                return this.fcs_sel_prs;
            default:
                return this.normal;
        }
    }

    /// <summary>
    /// Fills only the hovered, pressed and focused variants, with grey backgrounds for hover and
    /// press, white for plain focus, and a blue border on the three focused ones. The other seven
    /// states keep the default box, and disabled opacity stays 128.
    /// </summary>
    public static EditorStyleReactiveBox CreateTestStyle()
    {
        // The object initializer can set the private properties because it runs inside the class.
        var style = new EditorStyleReactiveBox
        {
            hvr = new EditorStyleBox(BrabeniaColor.FromARGB(255, 192, 192, 192), BrabeniaColor.Black, BrabeniaColor.Black),
            prs = new EditorStyleBox(BrabeniaColor.FromARGB(255, 128, 128, 128), BrabeniaColor.Black, BrabeniaColor.Black),
            fcs = new EditorStyleBox(BrabeniaColor.White, BrabeniaColor.Blue, BrabeniaColor.Black),
            fcs_hvr = new EditorStyleBox(BrabeniaColor.FromARGB(255, 192, 192, 192), BrabeniaColor.Blue, BrabeniaColor.Black),
            fcs_prs = new EditorStyleBox(BrabeniaColor.FromARGB(255, 128, 128, 128), BrabeniaColor.Blue, BrabeniaColor.Black)
        };
        return style;
    }
}
