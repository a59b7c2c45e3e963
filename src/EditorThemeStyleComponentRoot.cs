/*
 * Top-level set of per-component theme values, read through the public getters. Each private
 * property pairs a JSON key with a default instance. The nested component types serialize the same
 * way, so a theme file can override any subset and leave the rest at defaults. Several getters
 * share a style type, such as the five reactive boxes for buttons. Each still gets its own
 * instance, so changing one in a theme file leaves the others as they were.
 */
using System.Text.Json.Serialization;

namespace SpriteEditor;

internal class EditorThemeStyleComponentRoot
{
    [JsonIgnore]
    public EditorStyleBox ToolTip => tooltip;

    [JsonIgnore]
    public EditorStyleReactiveBox TextButton => text_button;

    [JsonIgnore]
    public EditorStyleReactiveBox ImageButton => image_button;

    [JsonIgnore]
    public EditorStyleReactiveBox ImageButtonSP => image_button_sp;

    [JsonIgnore]
    public EditorStyleReactiveBox ToolbarButton => toolbar_button;

    [JsonIgnore]
    public EditorStyleReactiveBox ColorButton => color_button;

    [JsonIgnore]
    public EditorStyleReactiveColor UpDown => updown;

    [JsonIgnore]
    public EditorThemeStyleComponentMenuBar Menubar => menubar;

    [JsonIgnore]
    public EditorThemeStyleComponentComboBox Combobox => combobox;

    [JsonIgnore]
    public EditorStyleReactiveBox TextBox => textbox;

    [JsonIgnore]
    public EditorThemeStyleComponentScrollablePanel TextViewer => text_viewer;

    [JsonIgnore]
    public EditorThemeStyleComponentInputBox Inputbox => inputbox;

    [JsonIgnore]
    public EditorThemeStyleComponentCheckBox Checkbox => checkbox;

    [JsonIgnore]
    public EditorThemeStyleComponentListView ListView => listview;

    [JsonIgnore]
    public EditorThemeStyleComponentAnchorGrid AnchorGrid => anchor_grid;

    [JsonIgnore]
    public EditorStyleBox Highlight => highlight;


    /// <summary>
    /// The JSON key is the property name as written, for example text_button, unless the serializer
    /// options set a naming policy. Renaming one of these properties means theme files using the
    /// old key no longer fill it.
    /// </summary>
    [JsonInclude]
    EditorStyleBox tooltip { get; set; } = new EditorStyleBox();

    [JsonInclude]
    EditorStyleReactiveBox text_button { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox image_button { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox image_button_sp { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox toolbar_button { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveBox color_button { get; set; } = new EditorStyleReactiveBox();

    [JsonInclude]
    EditorStyleReactiveColor updown { get; set; } = new EditorStyleReactiveColor();

    [JsonInclude]
    EditorThemeStyleComponentMenuBar menubar { get; set; } = new EditorThemeStyleComponentMenuBar();

    [JsonInclude]
    EditorThemeStyleComponentComboBox combobox { get; set; } = new EditorThemeStyleComponentComboBox();

    [JsonInclude]
    EditorStyleReactiveBox textbox { get; set; } = new EditorStyleReactiveBox();

    /// <summary>
    /// The text viewer uses the generic scrollable panel type rather than a dedicated one, so it
    /// has only a body and a scroll bar.
    /// </summary>
    [JsonInclude]
    EditorThemeStyleComponentScrollablePanel text_viewer { get; set; } = new EditorThemeStyleComponentScrollablePanel();

    [JsonInclude]
    EditorThemeStyleComponentInputBox inputbox { get; set; } = new EditorThemeStyleComponentInputBox();

    [JsonInclude]
    EditorThemeStyleComponentCheckBox checkbox { get; set; } = new EditorThemeStyleComponentCheckBox();

    [JsonInclude]
    EditorThemeStyleComponentListView listview { get; set; } = new EditorThemeStyleComponentListView();

    [JsonInclude]
    EditorThemeStyleComponentAnchorGrid anchor_grid { get; set; } = new EditorThemeStyleComponentAnchorGrid();

    [JsonInclude]
    EditorStyleBox highlight { get; set; } = new EditorStyleBox();
}
