/*
 * Builds one of two fixed GUI palettes and a matching icon image, then hands them out as a
 * read-only theme source. Create picks the palette by ThemeId: Dark gets the dark set, and any
 * other value gets the light set. Each factory loads its image with ResourceManager, passes it
 * with the id to the private constructor, and then assigns every color through an object
 * initializer, since the setters are private and reachable only inside this class. The instance
 * disposes the icon in Dispose, so callers must dispose the source when done and must not read
 * Icon afterwards.
 */
using BrabeniaColor = SpriteEditor.Base.Brabenia.BrabeniaColor;
using Brabenia = SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Domain.Theme;

//テーマの元情報
internal class SqThemeSource : IDisposable {
    /// <summary>
    /// Set once in the constructor to the id the chosen factory passes, so it always names the
    /// palette that was actually built.
    /// </summary>
    public readonly ThemeId Id;
    /// <summary>
    /// Held privately so it can be disposed here, and exposed outward only through the read-only
    /// Icon property.
    /// </summary>
    private GuiImage32 icon;
    #region Color
    /// <summary>
    /// Built with alpha 0 in both palettes, so it stays fully transparent whatever its RGB parts
    /// are.
    /// </summary>
    public BrabeniaColor Transparent { get; private set; }
    /// <summary>
    /// In the light palette, text is 48 gray on a 248 window background; the dark palette flips
    /// this to 224 text on a 40 background.
    /// </summary>
    public BrabeniaColor WindowBack { get; private set; }
    public BrabeniaColor WindowBorder { get; private set; }
    public BrabeniaColor WindowText { get; private set; }
    public BrabeniaColor WindowTextMuted { get; private set; }
    /// <summary>
    /// The light palette gives TitleBarBackSelHvr and TitleBarBackSelPrs the same value
    /// (202,232,250), while the dark palette gives them different values (12,96,162 and 24,80,132).
    /// </summary>
    public BrabeniaColor TitleBarBack { get; private set; }
    public BrabeniaColor TitleBarBackHvr { get; private set; }
    public BrabeniaColor TitleBarBackPrs { get; private set; }
    public BrabeniaColor TitleBarBackSel { get; private set; }
    public BrabeniaColor TitleBarBackSelHvr { get; private set; }
    public BrabeniaColor TitleBarBackSelPrs { get; private set; }
    public BrabeniaColor TitleBarText { get; private set; }
    /// <summary>
    /// CompBackSel also equals TitleBarBackSel and ListItemBackSel in each palette: (184,224,248)
    /// in light and (0,112,192) in dark. To keep them matching, all three must be edited together
    /// in both factories.
    /// </summary>
    public BrabeniaColor CompBack { get; private set; }
    public BrabeniaColor CompBackHvr { get; private set; }
    public BrabeniaColor CompBackSel { get; private set; }
    public BrabeniaColor CompBackSelHvr { get; private set; }
    /// <summary>
    /// Unlike the blue and gray values used elsewhere, the Sp colors use a red-leaning hue in both
    /// palettes, for example (255,200,186) in light and (136,32,72) in dark.
    /// </summary>
    public BrabeniaColor CompBackSp { get; private set; }
    public BrabeniaColor CompBackSpHvr { get; private set; }
    public BrabeniaColor CompBorder { get; private set; }
    public BrabeniaColor CompBorderMuted { get; private set; }
    public BrabeniaColor CompBorderHvr { get; private set; }
    public BrabeniaColor CompBorderSel { get; private set; }
    public BrabeniaColor CompBorderFcs { get; private set; }
    public BrabeniaColor CompBorderSp { get; private set; }
    public BrabeniaColor CompText { get; private set; }
    public BrabeniaColor CompTextMuted { get; private set; }
    public BrabeniaColor CompTextHvr { get; private set; }
    public BrabeniaColor CompTextSel { get; private set; }
    public BrabeniaColor ToolTipBack { get; private set; }
    public BrabeniaColor ToolTipBorder { get; private set; }
    public BrabeniaColor ToolTipText { get; private set; }
    public BrabeniaColor MenuBarBack { get; private set; }
    public BrabeniaColor MenuBarBorder { get; private set; }
    public BrabeniaColor MenuBarText { get; private set; }
    public BrabeniaColor MenuBarTextSel { get; private set; }
    public BrabeniaColor MenuBarSeparator { get; private set; }
    public BrabeniaColor PanelBack { get; private set; }
    public BrabeniaColor PanelBorder { get; private set; }
    public BrabeniaColor PanelText { get; private set; }
    public BrabeniaColor PanelTextSel { get; private set; }
    /// <summary>
    /// The three PanelScroll values step by 8 in light (208, 200, 192), getting darker, and by 16
    /// in dark (96, 112, 128), getting lighter.
    /// </summary>
    public BrabeniaColor PanelScroll { get; private set; }
    public BrabeniaColor PanelScrollHvr { get; private set; }
    public BrabeniaColor PanelScrollPrs { get; private set; }
    public BrabeniaColor CanvasEditBack { get; private set; }
    /// <summary>
    /// Each palette repeats the PanelScroll trio exactly for the CanvasEditScroll trio, so changing
    /// one set without the other makes the two kinds of scrollbar differ.
    /// </summary>
    public BrabeniaColor CanvasEditScroll { get; private set; }
    public BrabeniaColor CanvasEditScrollHvr { get; private set; }
    public BrabeniaColor CanvasEditScrollPrs { get; private set; }
    public BrabeniaColor CanvasTabBack { get; private set; }
    /// <summary>
    /// Matches PanelHighlightBorder in each palette: (255,0,0) in light and (255,0,128) in dark.
    /// </summary>
    public BrabeniaColor ListViewCursor { get; private set; }
    public BrabeniaColor ListItemBack { get; private set; }
    public BrabeniaColor ListItemBackChk { get; private set; }
    public BrabeniaColor ListItemBackSel { get; private set; }
    public BrabeniaColor ListItemBorder { get; private set; }
    public BrabeniaColor PanelHighlightBack { get; private set; }
    public BrabeniaColor PanelHighlightBorder { get; private set; }
    public BrabeniaColor ScrollbarBack { get; private set; }
    /// <summary>
    /// Besides Transparent, this is the only color built with FromARGB. Its alpha is 224 in both
    /// palettes, about 88% of 255.
    /// </summary>
    public BrabeniaColor ToastBack { get; private set; }
    public BrabeniaColor ToastText { get; private set; }
    /// <summary>
    /// A byte, so its range is 0 to 255. Light sets 77, about 30% of 255, and dark sets 128, about
    /// 50%.
    /// </summary>
    public byte DisabledOpacity { get; private set; }
    /// <summary>
    /// Returns the same object as the field, typed as the read-only interface. After Dispose it
    /// still refers to the disposed image.
    /// </summary>
    public IReadOnlyGuiImage32 Icon { get => icon; }
    #endregion

    /// <summary>
    /// Private, so only the two factories can create instances. Every color property holds its
    /// default value until the caller's object initializer assigns it.
    /// </summary>
    private SqThemeSource(ThemeId id, GuiImage32 icon) {
        this.Id = id;
        this.icon = icon;
    }
    /// <summary>
    /// Releases only the icon, because the colors and the id need no cleanup. Anything that has
    /// read Icon must stop using it after this call.
    /// </summary>
    public void Dispose() {
        icon.Dispose();
    }

    /// <summary>
    /// Only ThemeId.Dark is tested. Light and any other value, including one outside the defined
    /// members, fall through to the light palette.
    /// </summary>
    public static SqThemeSource Create(ThemeId id) {
        if (id == ThemeId.Dark) return createDark();
        else return createLight();
    }
    /// <summary>
    /// Builds the light palette under the id ThemeId.Light, loading its icon from the light theme
    /// resource name.
    /// </summary>
    static SqThemeSource createLight() {
        // The initializer runs after the constructor, so the id and icon are already set when the
        // colors are assigned. Any new color property must be added here and in createDark, or it
        // keeps its default value in that palette.
        var source = new SqThemeSource(ThemeId.Light, ResourceManager.GetImage(@"themes.light.main.png")) {

            #region Color
            Transparent = BrabeniaColor.FromARGB(0, 0, 0, 0),

            WindowBack = BrabeniaColor.FromRGB(248, 248, 248),
            WindowBorder = BrabeniaColor.FromRGB(208, 208, 208),
            WindowText = BrabeniaColor.FromRGB(48, 48, 48),
            WindowTextMuted = BrabeniaColor.FromRGB(96, 96, 96),

            //フォーム上のボタンのColor
            TitleBarBack = BrabeniaColor.FromRGB(232, 232, 232),
            TitleBarBackHvr = BrabeniaColor.FromRGB(224, 224, 224),
            TitleBarBackPrs = BrabeniaColor.FromRGB(216, 216, 216),
            TitleBarBackSel = BrabeniaColor.FromRGB(184, 224, 248),
            TitleBarBackSelHvr = BrabeniaColor.FromRGB(202, 232, 250),
            TitleBarBackSelPrs = BrabeniaColor.FromRGB(202, 232, 250),
            TitleBarText = BrabeniaColor.FromRGB(48, 48, 48),

            CompBack = BrabeniaColor.FromRGB(255, 255, 255),
            CompBackHvr = BrabeniaColor.FromRGB(220, 240, 252),
            CompBackSel = BrabeniaColor.FromRGB(184, 224, 248),
            CompBackSelHvr = BrabeniaColor.FromRGB(202, 232, 250),
            CompBackSp = BrabeniaColor.FromRGB(255, 200, 186),
            CompBackSpHvr = BrabeniaColor.FromRGB(255, 176, 162),
            CompBorder = BrabeniaColor.FromRGB(160, 160, 160),
            CompBorderMuted = BrabeniaColor.FromRGB(208, 208, 208),
            CompBorderHvr = BrabeniaColor.FromRGB(112, 208, 242),
            CompBorderSel = BrabeniaColor.FromRGB(32, 160, 224),
            CompBorderFcs = BrabeniaColor.FromRGB(0, 112, 208),
            CompBorderSp = BrabeniaColor.FromRGB(237, 72, 98),
            CompText = BrabeniaColor.FromRGB(48, 48, 48),
            CompTextMuted = BrabeniaColor.FromRGB(96, 96, 96),
            CompTextHvr = BrabeniaColor.FromRGB(32, 160, 224),
            CompTextSel = BrabeniaColor.FromRGB(48, 48, 48),

            ToolTipBack = BrabeniaColor.FromRGB(248, 248, 248),
            ToolTipBorder = BrabeniaColor.FromRGB(176, 176, 176),
            ToolTipText = BrabeniaColor.FromRGB(48, 48, 48),

            MenuBarBack = BrabeniaColor.FromRGB(248, 248, 248),
            MenuBarBorder = BrabeniaColor.FromRGB(128, 128, 128),
            MenuBarText = BrabeniaColor.FromRGB(48, 48, 48),
            MenuBarTextSel = BrabeniaColor.FromRGB(48, 48, 48),
            MenuBarSeparator = BrabeniaColor.FromRGB(176, 176, 176),

            PanelBack = BrabeniaColor.FromRGB(224, 224, 224),
            PanelBorder = BrabeniaColor.FromRGB(160, 160, 160),
            PanelText = BrabeniaColor.FromRGB(48, 48, 48),
            PanelTextSel = BrabeniaColor.FromRGB(48, 48, 48),

            PanelScroll = BrabeniaColor.FromRGB(208, 208, 208),
            PanelScrollHvr = BrabeniaColor.FromRGB(200, 200, 200),
            PanelScrollPrs = BrabeniaColor.FromRGB(192, 192, 192),

            CanvasEditBack = BrabeniaColor.FromRGB(192, 192, 192),

            CanvasEditScroll = BrabeniaColor.FromRGB(208, 208, 208),
            CanvasEditScrollHvr = BrabeniaColor.FromRGB(200, 200, 200),
            CanvasEditScrollPrs = BrabeniaColor.FromRGB(192, 192, 192),

            CanvasTabBack = BrabeniaColor.FromRGB(232, 232, 232),

            ListViewCursor = BrabeniaColor.FromRGB(255, 0, 0),

            ListItemBack = BrabeniaColor.FromRGB(240, 240, 240),
            ListItemBackChk = BrabeniaColor.FromRGB(219, 240, 251),
            ListItemBackSel = BrabeniaColor.FromRGB(184, 224, 248),
            ListItemBorder = BrabeniaColor.FromRGB(160, 160, 160),

            PanelHighlightBack = BrabeniaColor.FromRGB(255, 255, 255),
            PanelHighlightBorder = BrabeniaColor.FromRGB(255, 0, 0),

            ScrollbarBack = BrabeniaColor.FromRGB(248, 248, 248),

            ToastBack = BrabeniaColor.FromARGB(224, 255, 255, 255),
            ToastText = BrabeniaColor.FromRGB(48, 48, 48),

            DisabledOpacity = 77,
            #endregion
        };
        // The instance is returned undisposed, so the caller of Create now owns it and its icon.
        return source;
    }
    /// <summary>
    /// Mirrors createLight with the same set of properties, but uses dark values and the dark
    /// theme's image resource.
    /// </summary>
    static SqThemeSource createDark() {
        // Same order of steps as the light factory: the constructor takes the dark id and icon,
        // then the initializer assigns the dark values.
        var source = new SqThemeSource(ThemeId.Dark, ResourceManager.GetImage(@"themes.dark.main.png")) {

            #region Color
            Transparent = BrabeniaColor.FromARGB(0, 0, 0, 0),

            WindowBack = BrabeniaColor.FromRGB(40, 40, 40),
            WindowBorder = BrabeniaColor.FromRGB(96, 96, 96),
            WindowText = BrabeniaColor.FromRGB(224, 224, 224),
            WindowTextMuted = BrabeniaColor.FromRGB(160, 160, 160),

            TitleBarBack = BrabeniaColor.FromRGB(64, 64, 64),
            TitleBarBackHvr = BrabeniaColor.FromRGB(80, 80, 80),
            TitleBarBackPrs = BrabeniaColor.FromRGB(96, 96, 96),
            TitleBarBackSel = BrabeniaColor.FromRGB(0, 112, 192),
            TitleBarBackSelHvr = BrabeniaColor.FromRGB(12, 96, 162),
            TitleBarBackSelPrs = BrabeniaColor.FromRGB(24, 80, 132),
            TitleBarText = BrabeniaColor.FromRGB(224, 224, 224),

            CompBack = BrabeniaColor.FromRGB(56, 56, 56),
            CompBackHvr = BrabeniaColor.FromRGB(24, 80, 132),
            CompBackSel = BrabeniaColor.FromRGB(0, 112, 192),
            CompBackSelHvr = BrabeniaColor.FromRGB(12, 96, 162),
            CompBackSp = BrabeniaColor.FromRGB(136, 32, 72),
            CompBackSpHvr = BrabeniaColor.FromRGB(162, 38, 88),
            CompBorder = BrabeniaColor.FromRGB(96, 96, 96),
            CompBorderMuted = BrabeniaColor.FromRGB(80, 80, 80),
            CompBorderHvr = BrabeniaColor.FromRGB(128, 176, 208),
            CompBorderSel = BrabeniaColor.FromRGB(64, 144, 208),
            CompBorderFcs = BrabeniaColor.FromRGB(64, 144, 208),
            CompBorderSp = BrabeniaColor.FromRGB(228, 70, 123),
            CompText = BrabeniaColor.FromRGB(224, 224, 224),
            CompTextMuted = BrabeniaColor.FromRGB(160, 160, 160),
            CompTextHvr = BrabeniaColor.FromRGB(128, 176, 208),
            CompTextSel = BrabeniaColor.FromRGB(255, 255, 255),

            ToolTipBack = BrabeniaColor.FromRGB(24, 24, 24),
            ToolTipBorder = BrabeniaColor.FromRGB(96, 96, 96),
            ToolTipText = BrabeniaColor.FromRGB(224, 224, 224),

            MenuBarBack = BrabeniaColor.FromRGB(40, 40, 40),
            MenuBarBorder = BrabeniaColor.FromRGB(96, 96, 96),
            MenuBarText = BrabeniaColor.FromRGB(224, 224, 224),
            MenuBarTextSel = BrabeniaColor.FromRGB(255, 255, 255),
            MenuBarSeparator = BrabeniaColor.FromRGB(96, 96, 96),

            PanelBack = BrabeniaColor.FromRGB(56, 56, 56),
            PanelBorder = BrabeniaColor.FromRGB(24, 24, 24),
            PanelText = BrabeniaColor.FromRGB(224, 224, 224),
            PanelTextSel = BrabeniaColor.FromRGB(255, 255, 255),

            PanelScroll = BrabeniaColor.FromRGB(96, 96, 96),
            PanelScrollHvr = BrabeniaColor.FromRGB(112, 112, 112),
            PanelScrollPrs = BrabeniaColor.FromRGB(128, 128, 128),

            CanvasEditBack = BrabeniaColor.FromRGB(64, 64, 64),

            CanvasEditScroll = BrabeniaColor.FromRGB(96, 96, 96),
            CanvasEditScrollHvr = BrabeniaColor.FromRGB(112, 112, 112),
            CanvasEditScrollPrs = BrabeniaColor.FromRGB(128, 128, 128),

            CanvasTabBack = BrabeniaColor.FromRGB(64, 64, 64),

            ListViewCursor = BrabeniaColor.FromRGB(255, 0, 128),

            ListItemBack = BrabeniaColor.FromRGB(72, 72, 72),
            ListItemBackChk = BrabeniaColor.FromRGB(42, 60, 80),
            ListItemBackSel = BrabeniaColor.FromRGB(0, 112, 192),
            ListItemBorder = BrabeniaColor.FromRGB(24, 24, 24),

            PanelHighlightBack = BrabeniaColor.FromRGB(0, 0, 0),
            PanelHighlightBorder = BrabeniaColor.FromRGB(255, 0, 128),

            ScrollbarBack = BrabeniaColor.FromRGB(24, 24, 24),

            ToastBack = BrabeniaColor.FromARGB(224, 40, 40, 40),
            ToastText = BrabeniaColor.FromRGB(224, 224, 224),

            DisabledOpacity = 128,
            #endregion
        };
        // The caller takes ownership of this instance, as with the light palette, and must dispose
        // it to release the icon.
        return source;
    }
}
