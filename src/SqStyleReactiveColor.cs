/*
 * Holds one color for each combination of hover, pressed, selected and focused state and returns
 * the one matching a control's current state. The backing properties are private but marked
 * JsonInclude, so JSON uses their short names. The public read-only accessors are excluded with
 * JsonIgnore.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace SpriteEditor;

internal class SqStyleReactiveColor
{
    /// <summary>
    /// Each state color starts Black, so a state missing from JSON or not passed to a constructor
    /// stays Black.
    /// </summary>
    [JsonInclude] private NztkColor normal { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor hvr { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor prs { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor sel { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor sel_hvr { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor sel_prs { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs_hvr { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs_prs { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs_sel { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs_sel_hvr { get; set; } = NztkColor.Black;
    [JsonInclude] private NztkColor fcs_sel_prs { get; set; } = NztkColor.Black;
    [JsonIgnore] public NztkColor Normal => normal;
    [JsonIgnore] public NztkColor Hovered => hvr;
    [JsonIgnore] public NztkColor Pressed => prs;
    [JsonIgnore] public NztkColor Selected => sel;
    [JsonIgnore] public NztkColor SelectedHovered => sel_hvr;
    [JsonIgnore] public NztkColor SelectedPressed => sel_prs;
    [JsonIgnore] public NztkColor Focused => fcs;
    [JsonIgnore] public NztkColor FocusedHovered => fcs_hvr;
    [JsonIgnore] public NztkColor FocusedPressed => fcs_prs;
    [JsonIgnore] public NztkColor FocusedSelected => fcs_sel;
    [JsonIgnore] public NztkColor FocusedSelectedHovered => fcs_sel_hvr;
    [JsonIgnore] public NztkColor FocusedSelectedPressed => fcs_sel_prs;

    public SqStyleReactiveColor() { }
    /// <summary>
    /// Sets only the three plain states; the selected and focused variants keep their Black
    /// default.
    /// </summary>
    public SqStyleReactiveColor(NztkColor normal, NztkColor hvr, NztkColor prs)
    {
        this.normal = normal;
        this.hvr = hvr;
        this.prs = prs;
    }
    public SqStyleReactiveColor(
        NztkColor normal, NztkColor hvr, NztkColor prs,
        NztkColor sel, NztkColor sel_hvr, NztkColor sel_prs,
        NztkColor fcs, NztkColor fcs_hvr, NztkColor fcs_prs,
        NztkColor fcs_sel, NztkColor fcs_sel_hvr, NztkColor fcs_sel_prs)
    {
        this.normal = normal;
        this.hvr = hvr;
        this.prs = prs;
        this.sel = sel;
        this.sel_hvr = sel_hvr;
        this.sel_prs = sel_prs;
        this.fcs = fcs;
        this.fcs_hvr = fcs_hvr;
        this.fcs_prs = fcs_prs;
        this.fcs_sel = fcs_sel;
        this.fcs_sel_hvr = fcs_sel_hvr;
        this.fcs_sel_prs = fcs_sel_prs;
    }

    public NztkColor Get(bool hover, bool pressed, bool selected, bool focused)
    {
        // Pressed assigns 2 rather than adding, so it overrides hover; selected adds 3 and focused
        // adds 6, giving indexes 0 to 11 in field order. Example: hover and selected gives 1 + 3 =
        // 4, sel_hvr; hover, pressed and focused gives 2 + 6 = 8, fcs_prs.
        int flags = 0;
        if (hover) flags = 1;
        if (pressed) flags = 2;
        if (selected) flags += 3;
        if (focused) flags += 6;

        switch (flags)
        {
            case 0: return normal;
            case 1: return hvr;
            case 2: return prs;
            case 3: return sel;
            case 4: return sel_hvr;
            case 5: return sel_prs;
            case 6: return fcs;
            case 7: return fcs_hvr;
            case 8: return fcs_prs;
            case 9: return fcs_sel;
            case 10: return fcs_sel_hvr;
            case 11: return fcs_sel_prs;
        }
        return normal;
    }
}
