/*
 * Stores twelve colours, one for each combination of hovered-or-pressed, selected and focused, and
 * returns the one matching the interaction flags through Get, like the box variant but without a
 * disabled opacity. Only the private abbreviated properties go into JSON, and each starts black,
 * so an absent key leaves black.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorStyleReactiveColor
{
    [JsonIgnore]
    public BrabeniaColor Normal => this.normal;

    [JsonIgnore]
    public BrabeniaColor Hovered => this.hvr;

    [JsonIgnore]
    public BrabeniaColor Pressed => this.prs;

    [JsonIgnore]
    public BrabeniaColor Selected => this.sel;
    
    [JsonIgnore]
    public BrabeniaColor SelectedHovered => this.sel_hvr;

    [JsonIgnore]
    public BrabeniaColor SelectedPressed => this.sel_prs;

    [JsonIgnore]
    public BrabeniaColor Focused => this.fcs;
    
    [JsonIgnore]
    public BrabeniaColor FocusedHovered => this.fcs_hvr;

    [JsonIgnore]
    public BrabeniaColor FocusedPressed => this.fcs_prs;
    
    [JsonIgnore]
    public BrabeniaColor FocusedSelected => this.fcs_sel;
    
    [JsonIgnore]
    public BrabeniaColor FocusedSelectedHovered => this.fcs_sel_hvr;

    [JsonIgnore]
    public BrabeniaColor FocusedSelectedPressed => this.fcs_sel_prs;

    /// <summary>
    /// With black as the default for every state, a newly constructed instance gives all states the
    /// same colour until it is configured or deserialized.
    /// </summary>
    [JsonInclude]
    private BrabeniaColor normal { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor hvr { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor prs { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor sel { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor sel_hvr { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor sel_prs { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor fcs { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor fcs_hvr { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor fcs_prs { get; set; } = BrabeniaColor.Black;
    
    [JsonInclude]
    private BrabeniaColor fcs_sel { get; set; } = BrabeniaColor.Black;
    
    [JsonInclude]
    private BrabeniaColor fcs_sel_hvr { get; set; } = BrabeniaColor.Black;

    [JsonInclude]
    private BrabeniaColor fcs_sel_prs { get; set; } = BrabeniaColor.Black;

    /// <summary>
    /// Index: hover sets 1, pressed replaces it with 2, selected adds 3 and focused adds 6, giving
    /// 0 to 11 across every flag combination. Example: pressed, selected and focused gives 2 + 3 +
    /// 6 = 11, fcs_sel_prs; hover alone gives 1, hvr; no flags gives 0, normal.
    /// </summary>
    public BrabeniaColor Get(bool hover, bool pressed, bool selected, bool focused)
    {
        var num = 0;
        
        // Assignment rather than addition makes pressed take priority when hover is also true, so
        // hover plus pressed yields 2, never 3, and cannot collide with the selected index.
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
}
