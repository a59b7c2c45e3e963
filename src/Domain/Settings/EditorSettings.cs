using System.Collections.Generic;
using System.Windows.Forms;

namespace SpriteEditor.Domain.Settings;

public class EditorSettings
{
    public EditorSettingsSession     Session;
    public EditorSettingsMainWindow  MainWindow;
    public EditorSettingsCanvasEdit  SpriteEdit;
    public EditorSettingsPalette     Palette;
    public EditorSettingsShortcut    Shortcut;
    public EditorSettingsLayout      Layout;
    public EditorSettingsMain        Main;
    public EditorSettingsToolOptions ToolOption;

    /// <summary>
    /// Every section is created here, so neither a new instance nor one read from JSON that omits a
    /// section has a null section. Arrays and lists inside the sections stay null until something
    /// assigns them.
    /// </summary>
    public EditorSettings()
    {
        Session    = new EditorSettingsSession();
        MainWindow = new EditorSettingsMainWindow();
        SpriteEdit = new EditorSettingsCanvasEdit();
        Palette    = new EditorSettingsPalette();
        Shortcut   = new EditorSettingsShortcut();
        Layout     = new EditorSettingsLayout();
        ToolOption = new EditorSettingsToolOptions();
        Main       = new EditorSettingsMain();
    }
}

public class EditorSettingsSession
{
    public int           FrameRate;
    public SpriteImage[] Sprites;
}

public class EditorSettingsMainWindow
{
    public int X;
    public int Y;
    public int W;
    public int H;
}

public class EditorSettingsCanvasEdit
{
    public int OutlinePixelSize;
    public int DefaultPixelGridSize;
    public int DefaultCanvasWidth;
    public int DefaultCanvasHeight;
}

public class EditorSettingsPalette
{
}

public class EditorSettingsShortcut
{
    /// <summary>
    /// Both maps start empty, so shortcut lookups work before any keys are saved.
    /// </summary>
    public Dictionary<Tools, Keys> ToolsKeys    { get; set; } = new();
    public Dictionary<Keys,  string>   KeysString { get; set; } = new();
}

public class EditorSettingsLayoutPresetDockedContainer
{
    public bool           IsFloating;
    public int            X;
    public int            Y;
    public int            W;
    public int            H;
    public int            DockedWidth;
    public int            DockedHeight;
    public List<string>   EnteredWindow;
}

public class EditorSettingsLayout
{
    public List<EditorSettingsLayoutPreset>  Presets;
    public EditorSettingsLayoutPreset        Active;
}

public class EditorSettingsLayoutPreset
{
    public EditorSettingsLayoutPresetDockedContainer[]     Containers;
    public EditorSettingsLayoutPresetPanel[]               Panels;
}

public class EditorSettingsLayoutPresetPanel
{
    public bool IsFloating { get; set; }
    public int  X          { get; set; }
    public int  Y          { get; set; }
    public int  W          { get; set; }
    public int  H          { get; set; }
}

public class EditorSettingsMain
{
    public SpriteThumbnailSizeType SpriteThumbnailSizeType { get; set; }
}

public class EditorSettingsSpriteAnimation
{
}

public class EditorSettingsFrameAnimation
{
}

public class EditorSettingsToolOptions
{
    /// <summary>
    /// Null until assigned; this class does not fix the array's length.
    /// </summary>
    public int[] QuickPaletteColors { get; set; }
    /// <summary>
    /// The initializer also runs when the settings are read back from JSON, so a saved file that
    /// lacks this property still selects index 15.
    /// </summary>
    public int QuickPaletteSelectedIndex { get; set; } = 15;
}
