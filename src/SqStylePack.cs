/*
 * Builds the style sets for each editor screen from a theme. Each SqStylePack subclass overrides
 * SetStyles to read colors from theme.Source and icons from theme.Icons, then assembles them into
 * box, scrollbar, button and list-item styles exposed through properties or fields. The color
 * picker, footer and palette packs also take a two-color background pattern from the editor
 * settings. Those three subscribe the inherited Refresh to the palette's pattern-change event and
 * detach it in Dispose after the base disposal. The building blocks are SqStyleBox (back, border
 * and text colors), SqStylePlainBox (which adds a disabled opacity byte), SqStyleReactiveBox
 * (twelve boxes keyed by hover, press, selection and focus, chosen by Get) and the SqStyleDuoColor
 * value pair.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;

namespace SpriteEditor;

/// <summary>
/// Pairs the style of a canvas tab's body with the style of its close button. Both fields are
/// readonly, so only a constructor can set them. The parameterless constructor keeps a freshly
/// created default button style in each.
/// </summary>
internal class SqThemeContentCanvasTab
{
    public readonly SqThemeComponentButton Body = new();
    public readonly SqThemeComponentButton CloseButton = new();

    public SqThemeContentCanvasTab()
    {
    }

    /// <summary>
    /// Replaces both default buttons with the supplied ones. The arguments are stored as given with
    /// no null check, so a null argument leaves a null field.
    /// </summary>
    public SqThemeContentCanvasTab(SqThemeComponentButton body, SqThemeComponentButton closeButton)
    {
        this.Body = body;
        this.CloseButton = closeButton;
    }

}

/// <summary>
/// Canvas編集ページのスタイルセット
/// </summary>
internal class SqStylePackCanvasEdit : SqStylePack
{
    /// <summary>
    /// These four properties are assigned only inside SetStyles, so they hold whatever its most
    /// recent run built.
    /// </summary>
    public SqStylePlainBox Body { get; private set; }
    public SqThemeComponentScrollBar ScrollBar { get; private set; }
    public SqThemeContentCanvasTab CanvasTab { get; private set; }
    public NztkColor Cursor { get; private set; }

    // Constructor
    public SqStylePackCanvasEdit(SqTheme theme) : base(theme)
    {
    }

    /// <summary>
    /// Rebuilds every style of the canvas editing page from theme.Source. Each call creates new
    /// objects instead of changing the old ones, so code still holding an earlier instance keeps
    /// the earlier colors.
    /// </summary>
    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;

        // The back color comes from the canvas-specific CanvasEditBack and the border from the
        // shared PanelBorder. The text color is the theme's Transparent entry.
        Body = new(
            back: src.CanvasEditBack,
            border: src.PanelBorder,
            text: src.Transparent,
            disabled_opacity: src.DisabledOpacity
            );

        // The thumb colors are passed in normal, hover, pressed order, the same three-argument
        // shape used for the panel scrollbars in the list packs.
        ScrollBar = new(
            back: src.ScrollbarBack,
            scroll: new(src.CanvasEditScroll, src.CanvasEditScrollHvr, src.CanvasEditScrollPrs),
            disabled_opacity: src.DisabledOpacity
            );

        // The first argument styles the tab body with all twelve states. Muted text marks an
        // unselected tab and CompText a selected one, while CompTextSel is used when pressed or
        // when focused and selected. The second argument styles the close button with a
        // transparent back and border and only three states: normal, hover and pressed.
        CanvasTab = new(
            new(
                new SqStyleReactiveBox(
                    normal: new(src.CanvasTabBack, src.CompBorder, src.CompTextMuted),
                    hvr: new(src.CompBackHvr, src.CompBorder, src.CompTextMuted),
                    prs: new(src.CompBackSel, src.CompBorderSel, src.CompTextSel),
                    sel: new(src.CanvasTabBack, src.CompBorderSel, src.CompText),
                    sel_hvr: new(src.CompBackHvr, src.CompBorderSel, src.CompText),
                    sel_prs: new(src.CanvasTabBack, src.CompBorder, src.CompTextSel),
                    fcs: new(src.CanvasTabBack, src.CompBorder, src.CompTextMuted),
                    fcs_hvr: new(src.CompBackHvr, src.CompBorder, src.CompTextMuted),
                    fcs_prs: new(src.CompBackSel, src.CompBorder, src.CompTextSel),
                    fcs_sel: new(src.CompBackSel, src.CompBorderFcs, src.CompTextSel),
                    fcs_sel_hvr: new(src.CompBackSelHvr, src.CompBorderFcs, src.CompTextSel),
                    fcs_sel_prs: new(src.CompBackSel, src.CompBorderFcs, src.CompTextSel)
                    ),
                disabled_opacity: src.DisabledOpacity
                ),
            new(
                new SqStyleReactiveBox(
                    normal: new(src.Transparent, src.Transparent, src.CompText),
                    hvr: new(src.CompBackHvr, src.Transparent, src.CompText),
                    prs: new(src.CompBackSel, src.Transparent, src.CompTextSel)
                    ),
                disabled_opacity: src.DisabledOpacity
                )
            );

        // The cursor color is the same ListViewCursor entry that the frame animation, layer list
        // and sprite animation packs read.
        Cursor = src.ListViewCursor;
    }

    /// <summary>
    /// This pack holds no event subscriptions, so unlike the packs that hook the palette event in
    /// their constructor it has nothing to undo here.
    /// </summary>
    protected override void DisposeStyles()
    {
    }
}


/// <summary>
/// ColorPickerのスタイル集
/// </summary>
internal class SqStylePackColorPicker : SqStylePack
{
    /// <summary>
    /// Holds the two-color pattern copied from the palette settings on each SetStyles run. It is a
    /// public field of a struct type, so a reader gets a copy of the value current when it reads.
    /// </summary>
    public SqStyleDuoColor TransparentPattern;

    /// <summary>
    /// Kept so that SetStyles can read the current pattern and Dispose can detach from the same
    /// palette object it subscribed to.
    /// </summary>
    private EditorSettings settings;

    public SqStylePackColorPicker(SqTheme theme, EditorSettings settings) : base(theme)
    {
        this.settings = settings;
        // Hooks the inherited Refresh to background-pattern changes. The handler stays attached
        // until Dispose removes it, and until then the settings object keeps a reference to this
        // pack through the event.
        settings.Palette.EvBgPatternChanged += Refresh;
    }

    /// <summary>
    /// Runs the base disposal first and then detaches the handler. The -= works because a delegate
    /// made from the same method on the same instance compares equal to the one that was added.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        settings.Palette.EvBgPatternChanged -= Refresh;
    }

    // Method
    protected override void SetStyles(SqTheme theme)
    {
        // Only the pattern is taken from settings; this pack does not use the theme argument.
        this.TransparentPattern = settings.Palette.GetBgPattern();
    }

    protected override void DisposeStyles()
    {
    }
}




/// <summary>
/// 全般で使用されるスタイルセット
/// </summary>
internal class SqStylePackCommon : SqStylePack
{
    // Constructor
    public SqStylePackCommon(SqTheme theme) : base(theme)
    {
    }

    // Method
    protected override void SetStyles(SqTheme theme)
    {
    }

    /// <summary>
    /// The common pack builds no styles of its own, so both overrides are empty.
    /// </summary>
    protected override void DisposeStyles()
    {
    }
}


/// <summary>
/// フッター部分のスタイルセット
/// </summary>
internal class SqStylePackFooter : SqStylePack
{
    /// <summary>
    /// Same role as the color picker's field: a copy of the palette's background pattern, taken
    /// from the settings captured in the constructor.
    /// </summary>
    public SqStyleDuoColor TransparentPattern;

    private EditorSettings settings;

    public SqStylePackFooter(SqTheme theme, EditorSettings settings) : base(theme)
    {
        this.settings = settings;
        // Same subscription as the color picker pack. Without the matching -= in Dispose, the
        // palette event would keep a reference to this pack and keep calling its Refresh.
        settings.Palette.EvBgPatternChanged += Refresh;
    }

    public override void Dispose()
    {
        base.Dispose();
        settings.Palette.EvBgPatternChanged -= Refresh;
    }

    // Method
    protected override void SetStyles(SqTheme theme)
    {
        this.TransparentPattern = settings.Palette.GetBgPattern();
    }

    protected override void DisposeStyles()
    {
    }
}



/// <summary>
/// FrameAnimation編集ページのスタイルセット
/// </summary>
internal class SqStylePackFrameAnimation : SqStylePack
{
    /// <summary>
    /// Assigned only in SetStyles, and each run replaces List and ListItem with new objects.
    /// </summary>
    public SqThemeComponentScrollablePanel List { get; private set; }
    public SqThemeContentFrameListItem ListItem { get; private set; }
    public NztkColor Cursor { get; private set; }

    // Constructor
    public SqStylePackFrameAnimation(SqTheme theme) : base(theme)
    {
    }

    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;

        // The list panel is a plain box in panel colors plus a scrollbar with normal, hover and
        // pressed thumb colors. The layer list, palette and sprite animation packs build the same
        // thing.
        List = new(
            back: new SqStylePlainBox(
            back: src.PanelBack,
            border: src.PanelBorder,
            text: src.PanelText,
            disabled_opacity: src.DisabledOpacity
            ),
            scroll: new(
                back: src.ScrollbarBack,
                scroll: new(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs),
                disabled_opacity: src.DisabledOpacity
                )
            );

        // Standard items get only normal, sel and fcs_sel, and checked items get only sel and
        // fcs_sel. Every other state is passed as null explicitly instead of being left to a
        // default. A checked item uses the plain PanelBorder when unfocused and CompBorderFcs when
        // focused.
        ListItem = new(
            stndrd: new(
                normal: new(src.ListItemBack, src.ListItemBorder, src.PanelText),
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackSel, src.ListItemBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackSel, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            chk: new(
                normal: null,
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackChk, src.PanelBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackChk, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            text: src.CompText,
            icon_select: theme.Icons.Selected,
            icon_link: theme.Icons.Linked
            );

        Cursor = src.ListViewCursor;
    }

    protected override void DisposeStyles()
    {
    }
}


/// <summary>
/// LayerList編集ページのスタイルセット
/// </summary>
internal class SqStylePackLayerList : SqStylePack
{
    /// <summary>
    /// Assigned only in SetStyles, like the other list packs' properties.
    /// </summary>
    public SqThemeComponentScrollablePanel List { get; private set; }
    public SqThemeContentLayerListItem ListItem { get; private set; }
    public NztkColor Cursor { get; private set; }

    // Constructor
    public SqStylePackLayerList(SqTheme theme) : base(theme)
    {
    }

    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;

        List = new(
            back: new SqStylePlainBox(
            back: src.PanelBack,
            border: src.PanelBorder,
            text: src.PanelText,
            disabled_opacity: src.DisabledOpacity
            ),
            scroll: new(
                back: src.ScrollbarBack,
                scroll: new(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs),
                disabled_opacity: src.DisabledOpacity
                )
            );

        // Uses the same item colors and null states as the frame animation list. It adds a muted
        // sub-text color and icons for selection, visibility, folder open or closed, transparency
        // lock and blank layers.
        ListItem = new(
            stndrd: new(
                normal: new(src.ListItemBack, src.ListItemBorder, src.PanelText),
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackSel, src.ListItemBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackSel, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            chk: new(
                normal: null,
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackChk, src.PanelBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackChk, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            text: src.CompText,
            textSub: src.CompTextMuted,
            icon_select: theme.Icons.Selected,
            icon_visible: theme.Icons.Visible,
            icon_hidden: theme.Icons.Invisible,
            icon_folderClose: theme.Icons.FolderClosed,
            icon_folderOpen: theme.Icons.FolderOpen,
            icon_lockTransparent: theme.Icons.LockTransparent,
            icon_blankLayer: theme.Icons.Paper
            );

        // Shares ListViewCursor with the other list-based packs.
        Cursor = src.ListViewCursor;

    }

    protected override void DisposeStyles()
    {
    }
}



/// <summary>
/// Style set for the main window body: a container whose border reacts to hover and press, and
/// panel windows with a reactive title bar.
/// </summary>
internal class SqStylePackMainBody : SqStylePack
{

    public SqThemeContentContainer Container { get; private set; }
    public SqThemeContentPanelWindow PanelWindow { get; private set; }
    public SqStylePackMainBody(SqTheme theme) : base(theme)
    {
    }

    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;
        // Only normal, hover and pressed are given, so selected and focused lookups fall back to
        // SqStyleReactiveBox's field defaults. The three given states differ only in border color;
        // the back stays WindowBack and the text stays Transparent.
        Container = new(
            new(
                normal: new(src.WindowBack, src.CompBorderMuted, src.Transparent),
                hvr: new(src.WindowBack, src.CompBorderHvr, src.Transparent),
                prs: new(src.WindowBack, src.CompBorderSel, src.Transparent)
            )
        );
        // The title bar gets the six non-focus states, so focused lookups keep the reactive box
        // defaults. Pressed-while-selected reuses TitleBarBackSelHvr, the same back color as
        // selected-hover.
        PanelWindow = new(
            panel: new(
                back: src.WindowBack,
                border: src.PanelBorder,
                text: src.WindowText,
                disabled_opacity: src.DisabledOpacity
                ),
            titlebar: new(
                normal: new(src.TitleBarBack, src.CompBorder, src.CompTextMuted),
                hvr: new(src.TitleBarBackHvr, src.CompBorder, src.CompTextMuted),
                prs: new(src.TitleBarBackSel, src.CompBorderSel, src.CompTextSel),
                sel: new(src.TitleBarBackSel, src.CompBorderFcs, src.CompTextSel),
                sel_hvr: new(src.TitleBarBackSelHvr, src.CompBorderFcs, src.CompTextSel),
                sel_prs: new(src.TitleBarBackSelHvr, src.CompBorderFcs, src.CompTextSel)
                )
            );
    }

    protected override void DisposeStyles()
    {
    }
}

/// <summary>
/// パレット編集ページのスタイルセット
/// </summary>
internal class SqStylePackPalette : SqStylePack
{
    /// <summary>
    /// List is rebuilt on each SetStyles run. TransparentPattern is re-read from settings on the
    /// same run.
    /// </summary>
    public SqThemeComponentScrollablePanel List { get; private set; }
    public SqStyleDuoColor TransparentPattern;

    private EditorSettings settings;

    // Constructor
    public SqStylePackPalette(SqTheme theme, EditorSettings settings) : base(theme)
    {
        this.settings = settings;
        // Same event hookup as the color picker and footer packs, detached in Dispose.
        settings.Palette.EvBgPatternChanged += Refresh;
    }

    public override void Dispose()
    {
        base.Dispose();
        // Runs the base disposal first, then removes the handler added in the constructor.
        settings.Palette.EvBgPatternChanged -= Refresh;
    }

    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;

        // Same scrollable panel construction as the other list packs, with panel back, border and
        // text colors.
        List = new(
            back: new SqStylePlainBox(
                back: src.PanelBack,
                border: src.PanelBorder,
                text: src.PanelText,
                disabled_opacity: src.DisabledOpacity
                ),
            scroll: new(
                back: src.ScrollbarBack,
                scroll: new(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs),
                disabled_opacity: src.DisabledOpacity
                )
            );

        // Read after List is built, from the settings object captured in the constructor.
        this.TransparentPattern = settings.Palette.GetBgPattern();
    }

    protected override void DisposeStyles()
    {
    }
}

/// <summary>
/// プレビューアニメーション編集ページのスタイルセット
/// </summary>
internal class SqStylePackSpriteAnimation : SqStylePack
{
    /// <summary>
    /// All four properties are set only inside SetStyles.
    /// </summary>
    public SqThemeComponentButton AddButton { get; private set; }
    public SqThemeComponentScrollablePanel List { get; private set; }
    public SqThemeContentSpriteListItem ListItem { get; private set; }
    public NztkColor Cursor { get; private set; }

    // Constructor
    public SqStylePackSpriteAnimation(SqTheme theme) : base(theme)
    {
    }

    protected override void SetStyles(SqTheme theme)
    {
        var src = theme.Source;

        // The add button defines all twelve states, each with Transparent text. In hover and
        // pressed the border repeats the back color, the Sp colors mark selection, and
        // CompBorderFcs marks every focused state.
        AddButton = new SqThemeComponentButton(
            new SqStyleReactiveBox(
                normal: new(src.Transparent, src.Transparent, src.Transparent),
                hvr: new(src.CompBackHvr, src.CompBackHvr, src.Transparent),
                prs: new(src.CompBackSel, src.CompBackSel, src.Transparent),
                sel: new(src.CompBackSp, src.CompBorderSp, src.Transparent),
                sel_hvr: new(src.CompBackSpHvr, src.CompBorderSp, src.Transparent),
                sel_prs: new(src.CompBackSp, src.CompBorderSp, src.Transparent),
                fcs: new(src.CompBack, src.CompBorderFcs, src.Transparent),
                fcs_hvr: new(src.CompBackHvr, src.CompBorderFcs, src.Transparent),
                fcs_prs: new(src.CompBackSel, src.CompBorderFcs, src.Transparent),
                fcs_sel: new(src.CompBackSp, src.CompBorderFcs, src.Transparent),
                fcs_sel_hvr: new(src.CompBackSpHvr, src.CompBorderFcs, src.Transparent),
                fcs_sel_prs: new(src.CompBackSp, src.CompBorderFcs, src.Transparent)
                ),
            disabled_opacity: src.DisabledOpacity
            );

        List = new(
            back: new SqStylePlainBox(
            back: src.PanelBack,
            border: src.PanelBorder,
            text: src.PanelText,
            disabled_opacity: src.DisabledOpacity
            ),
            scroll: new(
                back: src.ScrollbarBack,
                scroll: new(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs),
                disabled_opacity: src.DisabledOpacity
                )
            );

        // Same item styling as the frame animation list, including the same states passed as null.
        ListItem = new(
            stndrd: new(
                normal: new(src.ListItemBack, src.ListItemBorder, src.PanelText),
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackSel, src.ListItemBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackSel, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            chk: new(
                normal: null,
                hvr: null,
                prs: null,
                sel: new(src.ListItemBackChk, src.PanelBorder, src.PanelTextSel),
                sel_hvr: null,
                sel_prs: null,
                fcs: null,
                fcs_hvr: null,
                fcs_prs: null,
                fcs_sel: new(src.ListItemBackChk, src.CompBorderFcs, src.PanelTextSel),
                fcs_sel_hvr: null,
                fcs_sel_prs: null
            ),
            text: src.CompText,
            icon_select: theme.Icons.Selected,
            icon_link: theme.Icons.Linked
            );

        Cursor = src.ListViewCursor;
    }

    protected override void DisposeStyles()
    {
    }
}


/// <summary>
/// ツールメニューのスタイルセット
/// </summary>
internal class SqStylePackToolMenu : SqStylePack
{
    // Constructor
    public SqStylePackToolMenu(SqTheme theme) : base(theme)
    {
    }

    /// <summary>
    /// The tool menu pack builds no styles, so this override is empty.
    /// </summary>
    protected override void SetStyles(SqTheme theme)
    {
    }

    protected override void DisposeStyles()
    {
    }
}

/// <summary>
/// ツールオプションのスタイルセット
/// </summary>
internal class SqStylePackToolOption : SqStylePack
{
    // Constructor
    public SqStylePackToolOption(SqTheme theme) : base(theme)
    {
    }

    /// <summary>
    /// The tool option pack builds no styles, so this override is empty.
    /// </summary>
    protected override void SetStyles(SqTheme theme)
    {
    }

    protected override void DisposeStyles()
    {
    }
}

/// <summary>
/// Holds a back, border and text color. The public getters read private properties that only the
/// constructors set, so the colors cannot change after construction.
/// </summary>
internal class SqStyleBox
{
    public NztkColor Back => this.back;

    public NztkColor Border => this.border;

    public NztkColor Text => this.text;

    /// <summary>
    /// Defaults kept by the parameterless constructor: white back with black border and black text.
    /// </summary>
    private NztkColor back { get; set; } = NztkColor.White;
    private NztkColor border { get; set; } = NztkColor.Black;
    private NztkColor text { get; set; } = NztkColor.Black;

    // Constructor
    public SqStyleBox(NztkColor back, NztkColor border, NztkColor text)
    {
        this.back = back;
        this.border = border;
        this.text = text;
    }

    public SqStyleBox()
    {
    }
}

/// <summary>
/// Value pair of two colors, A and B, with value equality and a record-style ToString. The primary
/// constructor parameters seed the backing fields mi and mj, and the setters can change either
/// color later on a mutable copy.
/// </summary>
public struct SqStyleDuoColor(NztkColor A, NztkColor B) : IEquatable<SqStyleDuoColor>
{
    /// <summary>
    /// Backing storage for A and B. Equality and hashing read these fields directly rather than
    /// going through the properties.
    /// </summary>
    private NztkColor mi = A;
    private NztkColor mj = B;

    // Property
    public NztkColor A { readonly get => mi; set => mi = value; }
    public NztkColor B { readonly get => mj; set => mj = value; }

    /// <summary>
    /// Builds a new value on every access: opaque light gray (192) as A and dark gray (64) as B.
    /// </summary>
    public static SqStyleDuoColor Default => new(NztkColor.FromARGB(255, 192, 192, 192), NztkColor.FromARGB(255, 64, 64, 64));

    // Override
    public override readonly string ToString()
    {
        // Produces text such as "SqStyleDuoColor { A = ..., B = ... }", with each color written by
        // its own ToString.
        var builder = new StringBuilder();
        builder.Append("SqStyleDuoColor");
        builder.Append(" { ");
        // PrintMembers always returns true, so the space before the closing brace is always added.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Appends both members in A, B order and reports that it wrote something.
    /// </summary>
    private readonly bool PrintMembers(StringBuilder builder)
    {
        builder.Append("A = ");
        builder.Append(this.A.ToString());
        builder.Append(", B = ");
        builder.Append(this.B.ToString());
        return true;
    }

    public static bool operator !=(SqStyleDuoColor left, SqStyleDuoColor right)
    {
        return !(left == right);
    }

    public static bool operator ==(SqStyleDuoColor left, SqStyleDuoColor right)
    {
        return left.Equals(right);
    }

    public override readonly int GetHashCode()
    {
        // Combines the two color hashes as hash(A) * -1521134295 + hash(B). Because the order
        // matters, swapping A and B usually changes the result, which agrees with Equals comparing
        // position by position.
        return EqualityComparer<NztkColor>.Default.GetHashCode(mi) * -1521134295 + EqualityComparer<NztkColor>.Default.GetHashCode(mj);
    }

    public override readonly bool Equals(object? obj)
    {
        // A boxed comparison unwraps the struct and defers to the typed Equals; null or any other
        // type gives false.
        return obj is SqStyleDuoColor color && Equals(color);
    }

    public readonly bool Equals(SqStyleDuoColor other)
    {
        // Two pairs are equal only when both their A colors and both their B colors match under
        // NztkColor's default equality.
        return EqualityComparer<NztkColor>.Default.Equals(mi, other.mi) &&
               EqualityComparer<NztkColor>.Default.Equals(mj, other.mj);
    }

    // MISC
    public readonly void Deconstruct(out NztkColor A, out NztkColor B)
    {
        // Enables deconstruction such as var (a, b) = pattern.
        A = this.A;
        B = this.B;
    }
}

/// <summary>
/// Like SqStyleBox, with an added disabled opacity byte. All four values are fixed once
/// constructed.
/// </summary>
internal class SqStylePlainBox
{
    public NztkColor Back => this.back;

    public NztkColor Border => this.border;

    public NztkColor Text => this.text;

    public byte DisabledOpacity => this.disabled_opacity;

    private NztkColor back { get; set; } = NztkColor.White;
    private NztkColor border { get; set; } = NztkColor.Black;
    private NztkColor text { get; set; } = NztkColor.Black;
    /// <summary>
    /// The default 0b10000000 is 128, about half of the byte's 0 to 255 range.
    /// </summary>
    private byte disabled_opacity { get; set; } = 0b10000000;

    // Constructor
    public SqStylePlainBox(NztkColor back, NztkColor border, NztkColor text, byte disabled_opacity)
    {
        this.back = back;
        this.border = border;
        this.text = text;
        this.disabled_opacity = disabled_opacity;
    }

    /// <summary>
    /// Keeps the white, black, black colors and opacity 128.
    /// </summary>
    public SqStylePlainBox()
    {
    }
}

/// <summary>
/// Twelve color boxes keyed by hover, press, selection and focus; Get chooses one from the current
/// state flags. The public accessors are JsonIgnore and the private properties are JsonInclude, so
/// System.Text.Json serialization uses the short private names.
/// </summary>
internal class SqStyleReactiveBox
{
    /// <summary>
    /// 通常スタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox Normal => this.normal;
    /// <summary>
    /// ホバー時のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox Hovered => this.hvr;
    /// <summary>
    /// プレスドスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox Pressed => this.prs;
    /// <summary>
    /// 選択中のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox Selected => this.sel;
    /// <summary>
    /// 選択中＋ホバー時のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox SelectedHovered => this.sel_hvr;
    /// <summary>
    /// 選択中＋プレスドのスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox SelectedPressed => this.sel_prs;
    /// <summary>
    /// フォーカス時のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox Focused => this.fcs;
    /// <summary>
    /// フォーカス＋ホバー時のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox FocusedHovered => this.fcs_hvr;
    /// <summary>
    /// フォーカス＋プレスドのスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox FocusedPressed => this.fcs_prs;
    /// <summary>
    /// フォーカス＋選択中のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox FocusedSelected => this.fcs_sel;
    /// <summary>
    /// フォーカス＋選択中＋ホバー時のスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox FocusedSelectedHovered => this.fcs_sel_hvr;
    /// <summary>
    /// フォーカス＋選択中＋プレスドのスタイルセット
    /// </summary>
    [JsonIgnore] public SqStyleBox FocusedSelectedPressed => this.fcs_sel_prs;
    /// <summary>
    /// 無効時の不透明度
    /// </summary>
    [JsonIgnore] public int DisabledOpacity => this.disabled_opacity;

    /// <summary>
    /// Defaults: normal, pressed and focused start as white back with black border and text, and
    /// the other nine as gray back with black border and text. Constructors that take fewer than
    /// twelve boxes leave the rest at these values.
    /// </summary>
    [JsonInclude] private SqStyleBox normal { get; set; } = new();
    [JsonInclude] private SqStyleBox hvr { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox prs { get; set; } = new();
    [JsonInclude] private SqStyleBox sel { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox sel_hvr { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox sel_prs { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox fcs { get; set; } = new();
    [JsonInclude] private SqStyleBox fcs_hvr { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox fcs_prs { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox fcs_sel { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox fcs_sel_hvr { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    [JsonInclude] private SqStyleBox fcs_sel_prs { get; set; } = new(NztkColor.Gray, NztkColor.Black, NztkColor.Black);
    /// <summary>
    /// No constructor sets this, so it stays 128 unless deserialization supplies another value.
    /// Unlike SqStylePlainBox, it is an int.
    /// </summary>
    [JsonInclude] private int disabled_opacity { get; set; } = 0b10000000;

    /// <summary>
    /// Leaves every box and the opacity at their defaults.
    /// </summary>
    public SqStyleReactiveBox()
    {
    }

    /// <summary>
    /// 各スタイル
    /// </summary>
    /// <param name="normal">通常スタイルセット</param>
    /// <param name="hvr">ホバー時のスタイルセット</param>
    /// <param name="prs">プレスドスタイルセット</param>
    public SqStyleReactiveBox(SqStyleBox normal, SqStyleBox hvr, SqStyleBox prs)
    {
        // Sets only the states without selection or focus, so selected and focused lookups return
        // the defaults above. Arguments are stored as given, so a null stays null.
        this.normal = normal;
        this.hvr = hvr;
        this.prs = prs;
    }

    /// <summary>
    /// 各スタイル
    /// </summary>
    /// <param name="normal">通常スタイルセット</param>
    /// <param name="hvr">ホバー時のスタイルセット</param>
    /// <param name="prs">プレスドスタイルセット</param>
    /// <param name="sel">選択中のスタイルセット</param>
    /// <param name="sel_hvr">選択中＋ホバー時のスタイルセット</param>
    /// <param name="sel_prs">選択中＋プレスドのスタイルセット</param>
    public SqStyleReactiveBox(
        SqStyleBox normal,
        SqStyleBox hvr,
        SqStyleBox prs,
        SqStyleBox sel,
        SqStyleBox sel_hvr,
        SqStyleBox sel_prs
        )
    {
        // Sets the six non-focus states, so any lookup with focused true returns one of the
        // defaults.
        this.normal = normal;
        this.hvr = hvr;
        this.prs = prs;
        this.sel = sel;
        this.sel_hvr = sel_hvr;
        this.sel_prs = sel_prs;
    }

    /// <summary>
    /// 各スタイル
    /// </summary>
    /// <param name="normal">通常スタイルセット</param>
    /// <param name="hvr">ホバー時のスタイルセット</param>
    /// <param name="prs">プレスドスタイルセット</param>
    /// <param name="sel">選択中のスタイルセット</param>
    /// <param name="sel_hvr">選択中＋ホバー時のスタイルセット</param>
    /// <param name="sel_prs">選択中＋プレスドのスタイルセット</param>
    /// <param name="fcs">フォーカス時のスタイルセット</param>
    /// <param name="fcs_hvr">フォーカス＋ホバー時のスタイルセット</param>
    /// <param name="fcs_prs">フォーカス＋プレスドのスタイルセット</param>
    /// <param name="fcs_sel">フォーカス＋選択中のスタイルセット</param>
    /// <param name="fcs_sel_hvr">フォーカス＋選択中＋ホバー時のスタイルセット</param>
    /// <param name="fcs_sel_prs">フォーカス＋選択中＋プレスドのスタイルセット</param>
    public SqStyleReactiveBox(
        SqStyleBox normal,
        SqStyleBox hvr,
        SqStyleBox prs,
        SqStyleBox sel,
        SqStyleBox sel_hvr,
        SqStyleBox sel_prs,
        SqStyleBox fcs,
        SqStyleBox fcs_hvr,
        SqStyleBox fcs_prs,
        SqStyleBox fcs_sel,
        SqStyleBox fcs_sel_hvr,
        SqStyleBox fcs_sel_prs
        )
    {
        // Sets all twelve states. Nulls passed here, as the list item styles do, make Get return
        // null for those states. For example, Get(true, false, false, false) gives index 1 and
        // returns whatever was passed as hvr.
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

    /// <summary>
    /// 状態によるstyleの取得
    /// </summary>
    public SqStyleBox Get(bool hover, bool pressed, bool selected, bool focused)
    {
        // Builds an index from 0 to 11: hover gives 1, pressed replaces that with 2, selected adds
        // 3 and focused adds 6.
        var mode = 0;
        if (hover) mode = 1;
        // Pressed wins over hover because it assigns rather than adds, so hover and pressed
        // together give 2, not 3.
        if (pressed) mode = 2;
        // Selected adds its offset on top of the interaction value. For example, selected and
        // hovered gives 1 + 3 = 4 (sel_hvr), and all four flags give 2 + 3 + 6 = 11 (fcs_sel_prs).
        if (selected) mode += 3;
        if (focused) mode += 6;

        // Index order follows the field order. Within each group of three the entries are plain,
        // hovered and pressed, and the groups are none, selected, focused and
        // focused-and-selected. Focused with hover alone is 1 + 6 = 7, which selects fcs_hvr.
        return mode switch
        {
            0 => normal,
            1 => hvr,
            2 => prs,
            3 => sel,
            4 => sel_hvr,
            5 => sel_prs,
            6 => fcs,
            7 => fcs_hvr,
            8 => fcs_prs,
            9 => fcs_sel,
            10 => fcs_sel_hvr,
            11 => fcs_sel_prs,
            _ => normal
        };
    }
}
