/*
 * Builds each styled theme component once from an SqThemeSource and holds it in a readonly field.
 * It first derives a small set of SqStyleBox locals, each pairing one component background with a
 * border and text color. It then composes those locals, plus boxes written inline, into reactive
 * boxes, buttons, menus, scroll bars and list views. Several locals feed more than one component,
 * so editing a local's colors restyles every component built from it. The input box and anchor
 * grid cut their icon cells from the same src.Icon sheet that SqThemeIcons slices.
 */
namespace SpriteEditor.Domain.Theme;

internal class SqThemeComponents : IDisposable
{
    /// <summary>
    /// Window, PanelHighLight, ToolTip and Toast are single fixed styles; of these only Window, a
    /// plain box, also takes src.DisabledOpacity.
    /// </summary>
    public readonly SqStylePlainBox Window;
    public readonly BrabeniaColor       MutedLabel;
    public readonly SqStyleBox      PanelHighLight;
    public readonly SqStyleBox      ToolTip;
    public readonly SqStyleBox      Toast;
    public readonly SqStyleReactiveColor UpDown;

    /// <summary>
    /// The fields below are composite components, built by nesting the style types above; readonly
    /// limits their assignment to this constructor.
    /// </summary>
    public readonly SqStyleReactiveBox                        TextBox;
    public readonly SqThemeComponentScrollablePanel           TextViewer;
    public readonly SqThemeComponentButton                    TextButton;
    public readonly SqThemeComponentButton                    ImageButton;
    public readonly SqThemeComponentInputBox                  InputBox;
    public readonly SqThemeComponentCheckBox                  CheckBox;
    public readonly SqThemeComponentComboBox                  ComboBox;
    public readonly SqThemeComponentMenu                      MenuBar;
    public readonly SqThemeComponentListView                  ListView;
    public readonly SqThemeComponentAnchorGrid                AnchorGrid;

    public SqThemeComponents(SqThemeSource src)
    {
        // std comes from the parameterless constructor and fills the reactive-box slots a
        // component leaves to the default, such as slots 3 to 6 and 9 to 12 of TextBox.
        SqStyleBox std   = new SqStyleBox();

        // Base
        SqStyleBox bsn   = new SqStyleBox(src.CompBack,    src.CompBorder,    src.CompText);
        // Within each group the background is fixed and only the border changes: CompBorder,
        // CompBorderFcs, CompBorderSel or Transparent.
        SqStyleBox bsf   = new SqStyleBox(src.CompBack,    src.CompBorderFcs, src.CompText);
        SqStyleBox bst   = new SqStyleBox(src.CompBack,    src.Transparent,   src.CompText);

        // Hover
        SqStyleBox hsn   = new SqStyleBox(src.CompBackHvr, src.CompBorder,    src.CompText);
        SqStyleBox hss   = new SqStyleBox(src.CompBackHvr, src.CompBorderSel, src.CompTextSel);
        SqStyleBox hsf   = new SqStyleBox(src.CompBackHvr, src.CompBorderFcs, src.CompText   );
        // Pairs the hover background and focus border with the selected text color; only the
        // InputBox button uses it, in its eleventh slot.
        SqStyleBox hsssf = new SqStyleBox(src.CompBackHvr, src.CompBorderFcs, src.CompTextSel);
        SqStyleBox hst   = new SqStyleBox(src.CompBackHvr, src.Transparent,   src.CompText);

        // Select
        SqStyleBox ssn   = new SqStyleBox(src.CompBackSel, src.CompBorder,    src.CompTextSel);
        SqStyleBox sss   = new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel);
        SqStyleBox ssf   = new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompTextSel);
        SqStyleBox sst   = new SqStyleBox(src.CompBackSel, src.Transparent,   src.CompTextSel);

        // Select Hover
        SqStyleBox shss  = new SqStyleBox(src.CompBackSelHvr, src.CompBorderSel, src.CompTextSel);

        Window         = new SqStylePlainBox   (src.WindowBack,        src.WindowBorder,        src.WindowText,      src.DisabledOpacity);
        MutedLabel     = src.WindowTextMuted;
        PanelHighLight = new SqStyleBox        (src.PanelHighlightBack, src.PanelHighlightBorder, src.Transparent);
        ToolTip        = new SqStyleBox        (src.ToolTipBack,        src.ToolTipBorder,        src.ToolTipText); 
        Toast          = new SqStyleBox        (src.ToastBack,          src.Transparent,          src.ToastText); 
        // Uses the same three colors as the InputBox reactive color, so the two stay visually
        // matched only if both are edited together.
        UpDown         = new SqStyleReactiveColor(src.CompText, src.CompBorderHvr, src.CompBorderSel);

        // Unlike InputBox's text field, whose first two slots are both bsn, TextBox uses hsn in
        // slot 2, so its background changes on hover.
        TextBox        = new SqStyleReactiveBox(bsn, hsn, std, std, std, std, bsf, bsf, std, std, std, std);
        
        // TextViewer and ListView each build an identical plain box and scroll bar of their own,
        // so restyling one does not restyle the other.
        TextViewer     = new SqThemeComponentScrollablePanel(
            new SqStylePlainBox(src.CompBack, src.CompBorder, src.CompText, src.DisabledOpacity),
            new SqThemeComponentScrollBar(src.ScrollbarBack, new SqStyleReactiveColor(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs), src.DisabledOpacity));
        
        // The last six boxes keep the first six backgrounds slot for slot and swap in
        // CompBorderFcs; slot 11 is inline because no local pairs CompBackSelHvr with
        // CompBorderFcs.
        TextButton     = new SqThemeComponentButton(new SqStyleReactiveBox(bsn, hsn, sss, sss, shss, sss, bsf, hsf, ssf, ssf, new SqStyleBox(src.CompBackSelHvr, src.CompBorderFcs, src.CompTextSel), ssf), src.DisabledOpacity);

        // Differs from TextButton in slots 1 and 2: transparent background and border at rest,
        // CompBackHvr for both background and border on hover; slot 5 repeats shss's colors
        // inline.
        ImageButton    = new SqThemeComponentButton(new SqStyleReactiveBox(
            new SqStyleBox(src.Transparent, src.Transparent, src.CompText), new SqStyleBox(src.CompBackHvr, src.CompBackHvr, src.CompText), 
            sss, sss, 
            new SqStyleBox(src.CompBackSelHvr, src.CompBorderSel, src.CompTextSel), sss,
            bsf, hsf, ssf, ssf, new SqStyleBox(src.CompBackSelHvr, src.CompBorderFcs, src.CompTextSel), ssf),
            src.DisabledOpacity);
        
        // The icon rectangle (24, 0, 24, 24) is column 1 of row 0 on the 24-pixel sheet.
        InputBox       = new SqThemeComponentInputBox(
            new SqStyleReactiveBox(bsn, bsn, std, std, std, std, bsf, bsf, std, std, std, std), 
            new SqThemeComponentButton(new SqStyleReactiveBox(bsn, hsn, ssn, sss, hss, sss, bsf, hsf, ssf, ssf, hsssf, ssf), src.DisabledOpacity),
            new SqStyleReactiveColor(src.CompText, src.CompBorderHvr, src.CompBorderSel), src.DisabledOpacity, src.Icon.Clone(24, 0, 24, 24)
        );
        
        // Every box here keeps CompText as text color, so the separate reactive color supplies the
        // text change; backgrounds cycle CompBack, CompBackHvr, CompBackSel in each half, and the
        // second half swaps in CompBorderFcs.
        CheckBox       = new SqThemeComponentCheckBox(
            new SqStyleReactiveBox(
                new SqStyleBox(src.CompBack,    src.CompBorder, src.CompText), 
                new SqStyleBox(src.CompBackHvr, src.CompBorder, src.CompText),
                new SqStyleBox(src.CompBackSel, src.CompBorder, src.CompText),
                new SqStyleBox(src.CompBack,    src.CompBorder, src.CompText),
                new SqStyleBox(src.CompBackHvr, src.CompBorder, src.CompText),
                new SqStyleBox(src.CompBackSel, src.CompBorder, src.CompText),
                new SqStyleBox(src.CompBack,    src.CompBorderFcs, src.CompText), 
                new SqStyleBox(src.CompBackHvr, src.CompBorderFcs, src.CompText),
                new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompText),
                new SqStyleBox(src.CompBack,    src.CompBorderFcs, src.CompText),
                new SqStyleBox(src.CompBackHvr, src.CompBorderFcs, src.CompText),
                new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompText)),
                new SqStyleReactiveColor(src.CompText, src.CompTextHvr, src.CompTextSel),
            src.DisabledOpacity);
        
        // The button repeats TextButton's twelve color triples slot for slot, but written inline,
        // so a change to one does not carry to the other; its dropdown menu takes a six-slot
        // reactive box with null in slots 3 and 6.
        ComboBox       = new SqThemeComponentComboBox(new SqThemeComponentButton(new SqStyleReactiveBox(
            new SqStyleBox(src.CompBack, src.CompBorder, src.CompText),  
            new SqStyleBox(src.CompBackHvr, src.CompBorder, src.CompText), 
            new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel), 
            new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel), 
            new SqStyleBox(src.CompBackSelHvr, src.CompBorderSel, src.CompTextSel), 
            new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel), 
            new SqStyleBox(src.CompBack, src.CompBorderFcs, src.CompText), 
            new SqStyleBox(src.CompBackHvr, src.CompBorderFcs, src.CompText), 
            new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompTextSel), 
            new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompTextSel), 
            new SqStyleBox(src.CompBackSelHvr, src.CompBorderFcs, src.CompTextSel), 
            new SqStyleBox(src.CompBackSel, src.CompBorderFcs, src.CompTextSel)), src.DisabledOpacity),
            new SqThemeComponentMenu(
                new SqStyleBox(src.CompBack, src.CompBorder, src.Transparent),
                new SqStyleReactiveBox
                (
                    new SqStyleBox(src.Transparent, src.Transparent, src.CompText), 
                    new SqStyleBox(src.CompBackHvr, src.CompBorderHvr, src.CompText),
                    null,
                    new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel),
                    new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel),
                    null
                ),
                src.CompText, src.CompText, src.MenuBarSeparator, src.DisabledOpacity)
        );
        
        // Same shape as the ComboBox dropdown menu, but its frame and slot-1 text use the MenuBar
        // colors; slot 2 still uses CompText.
        MenuBar        = new SqThemeComponentMenu(
            new SqStyleBox(src.MenuBarBack, src.MenuBarBorder, src.Transparent),
            new SqStyleReactiveBox
            (
                new SqStyleBox(src.Transparent, src.Transparent, src.MenuBarText), 
                new SqStyleBox(src.CompBackHvr, src.CompBorderHvr, src.CompText),
                null,
                new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel),
                new SqStyleBox(src.CompBackSel, src.CompBorderSel, src.CompTextSel),
                null
            ), 
            src.MenuBarText, src.MenuBarText, 
            src.MenuBarSeparator,
            src.DisabledOpacity);
            
        // Row slots 1 and 3 use bst, which has a transparent border, and slots 7 to 12 are all
        // ssf.
        ListView       = new SqThemeComponentListView(
            new SqStylePlainBox(src.CompBack, src.CompBorder, src.CompText, src.DisabledOpacity),
            new SqThemeComponentScrollBar(src.ScrollbarBack, new SqStyleReactiveColor(src.PanelScroll, src.PanelScrollHvr, src.PanelScrollPrs), src.DisabledOpacity),
            new SqStyleReactiveBox(bst, hst, bst, sst, sst, sst, ssf, ssf, ssf, ssf, ssf, ssf),
            src.ListViewCursor
        );

        // The target-typed new builds an SqThemeComponentAnchorGrid from a six-slot button and
        // four cells at x = 48, 72, 96 and 120, which are columns 2 to 5 of row 0.
        AnchorGrid     = new (
            new SqThemeComponentButton(new SqStyleReactiveBox(bsn, hsn, ssn, sss, shss, sss),src.DisabledOpacity),
            src.Icon.Clone(48, 0, 24, 24), src.Icon.Clone(72, 0, 24, 24),
            src.Icon.Clone(96, 0, 24, 24), src.Icon.Clone(120, 0, 24, 24)
        );
    }

    public void Dispose() {}
}
