/*
 * Supplies the layout-settings dialog's text. A properties class refills a bindable string struct
 * from the language service on construction and on each language change. The struct also maps a
 * panel type to its translated title. Panel titles are read from each panel's own language table
 * under the same "title" key. The dialog title, the float option and the restore-default label
 * come from the layout-settings table.
 */
namespace SpriteEditor;

class SubWindowLayoutSettingsViewModelProperties {
    public readonly BindingObject<SubWindowLayoutSettingsPropertiesString> Strings = new();
    LanguageProvidingService language;

    public SubWindowLayoutSettingsViewModelProperties(ModelProvider models, ServiceProvider services) {
        language = services.Language;
        language.EvChanged += setStrings;
        setStrings();
    }

    void setStrings() {
        Strings.SetValue(new() {
            Title = language.SubWindow.LayoutSettings.Get("title"),
            CloseButton = language.General.Buttons.Get("close"),

            CanvasEdit = language.Panels.CanvasEdit.Get("title"),
            ToolMenu = language.Panels.ToolMenu.Get("title"),
            ColorPicker = language.Panels.ColorPicker.Get("title"),
            Palette = language.Panels.Palette.Get("title"),
            LayerList = language.Panels.LayerList.Get("title"),
            FrameAnimation = language.Panels.FrameAnimation.Get("title"),
            SpriteAnimation = language.Panels.SpriteAnimation.Get("title"),
            SpritePlayer = language.Panels.SpriteAnimationPlayer.Get("title"),
            Preview = language.Panels.Preview.Get("title"),

            Float = language.SubWindow.LayoutSettings.Get("float"),
            RestoreDefault = language.SubWindow.LayoutSettings.Get("restore_default_settings"),
        });
    }
}

/// <summary>
/// Plain value struct of already-translated strings. setStrings fills its fields in one object
/// initializer and the view reads them.
/// </summary>
struct SubWindowLayoutSettingsPropertiesString {
    public string Title;
    public string CloseButton;

    public string CanvasEdit;
    public string ToolMenu;
    public string ColorPicker;
    public string Palette;
    public string LayerList;
    public string FrameAnimation;
    public string SpriteAnimation;
    public string SpritePlayer;
    public string Preview;

    public string Float;
    public string RestoreDefault;

    /// <summary>
    /// パネルの種類から、名前を得る
    /// テキストファイルからとかでもいいが、そこまですると逆に重いかな、うーん……って感じになったので、やめた。
    /// </summary>
    public string GetPanelName(EditorPanelType type) {
        // Each listed panel type returns its matching field, and any other value returns an empty
        // string rather than throwing. SpritePlayer returns the title read from the
        // SpriteAnimationPlayer panel table.
        return type switch {
            EditorPanelType.CanvasEdit => CanvasEdit,
            EditorPanelType.ToolMenu => ToolMenu,
            EditorPanelType.ColorPicker => ColorPicker,
            EditorPanelType.Palette => Palette,
            EditorPanelType.LayerList => LayerList,
            EditorPanelType.FrameAnimation => FrameAnimation,
            EditorPanelType.SpriteAnimation => SpriteAnimation,
            EditorPanelType.SpritePlayer => SpritePlayer,
            EditorPanelType.Preview => Preview,
            _ => "",
        };
    }
}
