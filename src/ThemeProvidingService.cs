/*
 * Mirrors the active editor theme into a set of BindingObject fields, one per style section, so
 * that consumers can bind to a section and receive the new value when the theme reloads. The
 * constructor takes the settings and theme models from the ModelProvider and subscribes to two
 * events. A theme change in settings only hands the selected theme to the model through
 * onThemeChanged. The bindings are refreshed only when the theme model raises EvChanged, which
 * runs setTheme. setTheme is also called once at construction so that every binding holds a value
 * before any change arrives.
 */
using System.Drawing;

namespace SpriteEditor;

class ThemeProvidingService
{
    // STYLES 
    private EditorSettings settings;
    private EditorTheme theme;

    /// <summary>
    /// Reads theme.Root on every access, so it always reflects the model's current root, while the
    /// BindingObject fields hold whatever setTheme last pushed.
    /// </summary>
    public EditorThemeStyleRoot Styles => theme.Root;


    // TYPES 
    // - Components 
    // - Panels
    // - Windows


    // components : Components
    public readonly BindingObject<EditorThemeStyleComponentRoot> Components = new();


    // panels : Panels
    public readonly BindingObject<EditorThemeStylePanelContainer> Container = new();
    public readonly BindingObject<EditorThemeStylePanelCanvasEdit> CanvasEdit = new();
    public readonly BindingObject<EditorThemeStylePanelToolMenu> ToolMenu = new();
    public readonly BindingObject<EditorThemeStylePanelToolOption> ToolOption = new();
    public readonly BindingObject<EditorThemeStylePanelColorPicker> ColorPicker = new();
    public readonly BindingObject<EditorThemeStylePanelPalette> Palette = new();
    public readonly BindingObject<EditorThemeStylePanelLayerList> LayerList = new();
    public readonly BindingObject<EditorThemeStylePanelFrameAnimation> FrameAnimation = new();
    public readonly BindingObject<EditorThemeStylePanelSpriteAnimation> SpriteAnimation = new();
    public readonly BindingObject<EditorThemeStylePanelSpriteAnimationPlayer> SpriteAnimationPlayer = new();
    public readonly BindingObject<EditorThemeStylePanelPreview> Preview = new();
    
    // windows : Windows
    public readonly BindingObject<EditorThemeStyleMainWindowHeader> MainWindowHeader = new();
    public readonly BindingObject<EditorThemeStyleMainWindowBody> MainWindowBody = new();
    public readonly BindingObject<EditorThemeStyleMainWindowFooter> MainWindowFooter = new();
    public readonly BindingObject<EditorThemeStyleSubWindow> SubWindow = new();
    public readonly BindingObject<EditorThemeStyleMainPanelWindow> MainPanelWindow = new();


    // root
    public BindingObject<EditorThemeStyleRoot> BindingObject { get; } = new();

    public readonly BindingObject<EditorStyleReactiveBox> TextButton = new();
    public readonly BindingObject<EditorStyleReactiveBox> ImageButton = new();
    public readonly BindingObject<EditorStyleReactiveBox> ImageButtonSP = new();
    public readonly BindingObject<EditorStyleReactiveBox> ToolbarButton = new();
    /// <summary>
    /// Unlike the button bindings above, UpDown carries a reactive color rather than a reactive
    /// box.
    /// </summary>
    public readonly BindingObject<EditorStyleReactiveColor> UpDown = new();
    public readonly BindingObject<EditorThemeStyleComponentMenuBar> MenuBar = new();
    public readonly BindingObject<EditorThemeStyleComponentComboBox> ComboBox = new();
    public readonly BindingObject<EditorThemeStyleComponentInputBox> InputBox = new();
    public readonly BindingObject<EditorThemeStyleComponentCheckBox> CheckBox = new();
    public readonly BindingObject<EditorThemeStyleComponentListView> ListView = new();
    public readonly BindingObject<EditorThemeStyleComponentAnchorGrid> AnchorGrid = new();

    public ThemeProvidingService(ModelProvider models)
    {
        settings = models.Settings;
        // Only this subscription reacts to the user's theme choice; it does not touch the bindings
        // itself.
        settings.Main.EvThemeChanged += onThemeChanged ;

        theme = models.Theme;
        theme.EvChanged += setTheme;
        // Without this first call the bindings would stay empty until the model's first EvChanged.
        setTheme();
    }


    // Icon
    public GuiImage32? GetEditorActionIcon(Actions action)
    {
        // Icons are keyed by the action's string name, not by the enum value, so an action whose
        // name has no entry yields null and callers must handle that.
        var name = ActionNames.GetString(action);
        if (theme.EditorActionIcons.ContainsKey(name))
        {
            return theme.EditorActionIcons[name];
        }
        return null;
    }


    private void onThemeChanged()
    {
        // Passes the theme selected in the main settings to the model; the bindings are updated
        // only if the model then raises EvChanged.
        theme.Set(settings.Main.Theme);
    }

    private void setTheme()
    {

        // The Components binding takes the section from theme.Root.Components, while the
        // per-component bindings below read theme.Components.
        Components. SetValue(theme.Root.Components);

        Container.  SetValue(theme.Panels.Container);
        CanvasEdit. SetValue(theme.Panels.CanvasEdit);
        ToolMenu.   SetValue(theme.Panels.ToolMenu);
        ToolOption. SetValue(theme.Panels.ToolOption);
        ColorPicker.SetValue(theme.Panels.ColorPicker);
        Palette.    SetValue(theme.Panels.Palette);
        LayerList.  SetValue(theme.Panels.LayerList);
        FrameAnimation. SetValue(theme.Panels.FrameAnimation);
        SpriteAnimation.SetValue(theme.Panels.SpriteAnimation);
        SpriteAnimationPlayer.  SetValue(theme.Panels.SpriteAnimationPlayer);
        Preview.SetValue(theme.Panels.Preview);

        this.MainWindowHeader.SetValue(theme.Root.MainWindow.Header);
        this.MainWindowBody.  SetValue(theme.Root.MainWindow.Body);
        this.MainWindowFooter.SetValue(theme.Root.MainWindow.Footer);
        SubWindow.        SetValue(theme.Root.SubWindow);
        MainPanelWindow.  SetValue(theme.Root.MainPanelWindow);

        this.BindingObject.SetValue(theme.Root);

        TextButton. SetValue(theme.Components.TextButton);
        ImageButton.SetValue(theme.Components.ImageButton);
        ImageButtonSP.SetValue(theme.Components.ImageButtonSP);
        ToolbarButton.SetValue(theme.Components.ToolbarButton);
        MenuBar.    SetValue(theme.Components.Menubar);
        ComboBox.   SetValue(theme.Components.Combobox);
        InputBox.   SetValue(theme.Components.Inputbox);
        UpDown.     SetValue(theme.Components.UpDown);
        CheckBox.   SetValue(theme.Components.Checkbox);
        ListView.   SetValue(theme.Components.ListView);
        this.AnchorGrid.SetValue(theme.Components.AnchorGrid);
    }
    
}
