global using SpriteEditor.Domain.Settings;
using System.Collections.Generic;
using System.Drawing;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace SpriteEditor.Domain.Settings;

/// <summary>
/// The settings stored in user_data\settings.json. Every property name is a JSON key, so renaming
/// one breaks the settings files already written.
/// </summary>
public class EditorSettings
{
    public EditorSettingsMain            Main            { get; set; }
    public EditorSettingsSession         Session         { get; set; }
    public List<string>                  RecentFiles     { get; set; }
    public EditorSettingsShortcut        Shortcuts       { get; set; }
    public EditorSettingsToolOptions     ToolOptions     { get; set; }
    public EditorSettingsLayout          Layout          { get; set; }
    public EditorSettingsMainWindow      MainWindow      { get; set; }
    public EditorSettingsCanvasEdit      CanvasEdit      { get; set; }
    public EditorSettingsPalette         Palette         { get; set; }
    public EditorSettingsFrameAnimation  FrameAnimation  { get; set; }
    public EditorSettingsSpriteAnimation SpriteAnimation { get; set; }

    /// <summary>
    /// Every section is created here, so neither a new instance nor one read from JSON that omits a
    /// section has a null section.
    /// </summary>
    public EditorSettings()
    {
        Main            = new EditorSettingsMain();
        Session         = new EditorSettingsSession();
        RecentFiles     = new List<string>();
        Shortcuts       = new EditorSettingsShortcut();
        ToolOptions     = new EditorSettingsToolOptions();
        Layout          = new EditorSettingsLayout();
        MainWindow      = new EditorSettingsMainWindow();
        CanvasEdit      = new EditorSettingsCanvasEdit();
        Palette         = new EditorSettingsPalette();
        FrameAnimation  = new EditorSettingsFrameAnimation();
        SpriteAnimation = new EditorSettingsSpriteAnimation();
    }

    /// <summary>
    /// Called just before saving: stamps the file with the version of the editor that writes it.
    /// </summary>
    public void PrepareForSave()
    {
        Main.Version = Editor.EditorVersion.ToString();
    }
}

public class EditorSettingsMain
{
    public string Version  { get; set; } = Editor.EditorVersion.ToString();
    public string Language { get; set; } = "ja";

    /// <summary>
    /// "light" or "dark". The event fires only when the value actually changes.
    /// </summary>
    public string Theme
    {
        get => theme;
        set { if (value != theme) { theme = value; EvThemeChanged?.Invoke(); } }
    }
    private string theme = "light";

    public event Action? EvThemeChanged;
}

/// <summary>
/// Values remembered between runs: new-canvas defaults, the last save folder, the image-sequence
/// export options and the positions of the tool windows. A position of (-1, -1) means none is
/// saved yet.
/// </summary>
public class EditorSettingsSession
{
    public int    CanvasW                    { get; set; } = 256;
    public int    CanvasH                    { get; set; } = 256;
    public bool   GridVisible                { get; set; } = true;
    public int    GridW                      { get; set; } = 32;
    public int    GridH                      { get; set; } = 32;
    public string LastSavedDirectoryPath     { get; set; } = "";
    public string LastSavedImgSeqSeparator   { get; set; } = "-";
    public int    LastSavedImgSeqZeroPadding { get; set; } = 1;
    public int    LastSavedImgSeqStartIndex  { get; set; } = 0;
    public int    CanvasResizeX              { get; set; } = -1;
    public int    CanvasResizeY              { get; set; } = -1;
    /// <summary>
    /// "X,Y" with each of X and Y in -1..1: -1 left or top, 0 centre, 1 right or bottom.
    /// </summary>
    public string CanvasResizeAnchor         { get; set; } = "0,0";
    public int    GridResizeX                { get; set; } = -1;
    public int    GridResizeY                { get; set; } = -1;
    public int    ShiftColorX                { get; set; } = -1;
    public int    ShiftColorY                { get; set; } = -1;
    public int    LayoutSettingsX            { get; set; } = -1;
    public int    LayoutSettingsY            { get; set; } = -1;

    /// <summary>
    /// Raised by SetCanvasDefault only; assigning the properties one by one does not raise it.
    /// </summary>
    public event Action? EvCanvasDefaultChanged;

    public void SetCanvasDefault(Size canvasSize, bool gridVisible, Size gridSize)
    {
        CanvasW     = canvasSize.Width;
        CanvasH     = canvasSize.Height;
        GridVisible = gridVisible;
        GridW       = gridSize.Width;
        GridH       = gridSize.Height;
        EvCanvasDefaultChanged?.Invoke();
    }

    /// <summary>
    /// An unreadable anchor text gives the centre.
    /// </summary>
    public Point GetCanvasResizeAnchor()
    {
        var parts = (CanvasResizeAnchor ?? "").Split(',');
        if (parts.Length == 2 && int.TryParse(parts[0], out int x) && int.TryParse(parts[1], out int y))
        {
            return new Point(Math.Max(-1, Math.Min(1, x)), Math.Max(-1, Math.Min(1, y)));
        }
        return Point.Empty;
    }
}

public class EditorSettingsMainWindow
{
    /// <summary>
    /// A width or height of 0 or less means no size is saved yet, and (0, 0) a centred window.
    /// </summary>
    public int  X         { get; set; }
    public int  Y         { get; set; }
    public int  Width     { get; set; }
    public int  Height    { get; set; }
    public bool Maximized { get; set; }
}

public class EditorSettingsCanvasEdit
{
    /// <summary>
    /// The zoom steps, in ascending order.
    /// </summary>
    public float[] Scales { get; set; } = [1f, 2f, 3f, 4f, 5f, 6f, 8f, 10f, 12f, 16f, 20f, 24f, 32f, 48f, 64f];

    public int UndoLimit
    {
        get => undoLimit;
        set { if (value != undoLimit) { undoLimit = value; EvUndoLimitChanged?.Invoke(); } }
    }
    private int undoLimit = 100;

    /// <summary>
    /// Name of the DrawingRightToolType the right button uses in the drawing tools.
    /// </summary>
    public string RightClickInDrawingTools
    {
        get => rightClickInDrawingTools;
        set { if (value != rightClickInDrawingTools) { rightClickInDrawingTools = value; EvDrawingRightToolChanged?.Invoke(); } }
    }
    private string rightClickInDrawingTools = DrawingRightToolType.Eyedropper.Name;

    public bool ScrollBarsConnected
    {
        get => scrollBarsConnected;
        set { if (value != scrollBarsConnected) { scrollBarsConnected = value; EvScrollBarsConnectedChanged?.Invoke(); } }
    }
    private bool scrollBarsConnected = false;

    /// <summary>
    /// 0 to 1.
    /// </summary>
    public float GridLargeOpacity
    {
        get => gridLargeOpacity;
        set { if (value != gridLargeOpacity) { gridLargeOpacity = value; EvGridLargeOpacityChanged?.Invoke(); } }
    }
    private float gridLargeOpacity = 0.5f;

    /// <summary>
    /// Name of the GridSmallDisplayType used when the grid is too small to show plainly.
    /// </summary>
    public string GridSmallDisplay
    {
        get => gridSmallDisplay;
        set { if (value != gridSmallDisplay) { gridSmallDisplay = value; EvGridSmallDisplayChanged?.Invoke(); } }
    }
    private string gridSmallDisplay = GridSmallDisplayType.Faint.Name;

    public bool MatchBackgroundToGrid
    {
        get => matchBackgroundToGrid;
        set { if (value != matchBackgroundToGrid) { matchBackgroundToGrid = value; EvMatchBackgroundToGridChanged?.Invoke(); } }
    }
    private bool matchBackgroundToGrid = false;

    public bool IsZoomIgnored
    {
        get => isZoomIgnored;
        set { if (value != isZoomIgnored) { isZoomIgnored = value; EvIsZoomIgnoredChanged?.Invoke(); } }
    }
    private bool isZoomIgnored = false;

    public bool AutoSwitchOnGridVisibility
    {
        get => autoSwitchOnGridVisibility;
        set { if (value != autoSwitchOnGridVisibility) { autoSwitchOnGridVisibility = value; EvAutoSwitchOnGridVisibilityChanged?.Invoke(); } }
    }
    private bool autoSwitchOnGridVisibility = false;

    /// <summary>
    /// Size of one checker square of the background, in pixels.
    /// </summary>
    public int BackgroundPatternSize
    {
        get => backgroundPatternSize;
        set { if (value != backgroundPatternSize) { backgroundPatternSize = value; EvBackgroundPatternSizeChanged?.Invoke(); } }
    }
    private int backgroundPatternSize = 8;

    /// <summary>
    /// Whether drawing and moving snap to the grid while the grid is shown.
    /// </summary>
    public bool GridSnap
    {
        get => gridSnap;
        set { if (value != gridSnap) { gridSnap = value; EvGridSnapChanged?.Invoke(); } }
    }
    private bool gridSnap = false;

    public event Action? EvUndoLimitChanged;
    public event Action? EvDrawingRightToolChanged;
    public event Action? EvScrollBarsConnectedChanged;
    public event Action? EvGridLargeOpacityChanged;
    public event Action? EvGridSmallDisplayChanged;
    public event Action? EvMatchBackgroundToGridChanged;
    public event Action? EvIsZoomIgnoredChanged;
    public event Action? EvAutoSwitchOnGridVisibilityChanged;
    public event Action? EvBackgroundPatternSizeChanged;
    public event Action? EvGridSnapChanged;

    public DrawingRightToolType GetDrawingRightTool() => new(RightClickInDrawingTools);
    public void SetDrawingRightTool(DrawingRightToolType type) => RightClickInDrawingTools = type.Name;

    public GridSmallDisplayType GetGridSmallDisplayType() => new(GridSmallDisplay);
    public void SetGridSmallDisplayType(GridSmallDisplayType type) => GridSmallDisplay = type.Name;
}

/// <summary>
/// The background pattern colours are "#RRGGBB" texts; the chip size is in unscaled pixels.
/// </summary>
public partial class EditorSettingsPalette
{
    public string BgPatternA
    {
        get => bgPatternA;
        set { if (value != bgPatternA) { bgPatternA = value; EvBgPatternChanged?.Invoke(); } }
    }
    private string bgPatternA = "#C0C0C0";

    public string BgPatternB
    {
        get => bgPatternB;
        set { if (value != bgPatternB) { bgPatternB = value; EvBgPatternChanged?.Invoke(); } }
    }
    private string bgPatternB = "#404040";

    public int ChipW
    {
        get => chipW;
        set { if (value != chipW) { chipW = value; EvChipSizeChanged?.Invoke(); } }
    }
    private int chipW = 16;

    public int ChipH
    {
        get => chipH;
        set { if (value != chipH) { chipH = value; EvChipSizeChanged?.Invoke(); } }
    }
    private int chipH = 16;

    [JsonIgnore]
    public Size ChipSize
    {
        get => new(ChipW, ChipH);
        set { ChipW = value.Width; ChipH = value.Height; }
    }

    public event Action? EvBgPatternChanged;
    public event Action? EvChipSizeChanged;
}

/// <summary>
/// Default keys: a paint program's usual ones. Each Default property builds a new table, so the
/// settings that receive it never share it.
/// </summary>
public class EditorSettingsShortcut
{
    /// <summary>
    /// Key to CmdName string. The tool keys map to "ToolChange", which then looks the key up in Tools.
    /// </summary>
    public Dictionary<Keys, string> Commands { get; set; } = CommandsDefault;
    /// <summary>
    /// Tool to key. Tools sharing a key are cycled through by pressing it again.
    /// </summary>
    public Dictionary<Tools, Keys>  Tools    { get; set; } = ToolsDefault;

    public static Dictionary<Keys, string> CommandsDefault
    {
        get
        {
            var commands = new Dictionary<Keys, string>()
            {
                { Keys.Control | Keys.N,                 "CanvasNew" },
                { Keys.Control | Keys.O,                 "CanvasOpen" },
                { Keys.Control | Keys.S,                 "CanvasSave" },
                { Keys.Control | Keys.Shift | Keys.S,    "CanvasSaveAs" },
                { Keys.Control | Keys.Shift | Keys.E,    "ExportImage" },
                { Keys.Control | Keys.Q,                 "Quit" },
                { Keys.Control | Keys.Z,                 "Undo" },
                { Keys.Control | Keys.Y,                 "Redo" },
                { Keys.Control | Keys.Shift | Keys.Z,    "Redo" },
                { Keys.Control | Keys.X,                 "Cut" },
                { Keys.Control | Keys.C,                 "Copy" },
                { Keys.Control | Keys.V,                 "Paste" },
                { Keys.Delete,                           "Delete" },
                { Keys.Control | Keys.A,                 "MarqueeSelectAll" },
                { Keys.Control | Keys.D,                 "MarqueeDisable" },
                { Keys.Control | Keys.Shift | Keys.I,    "MarqueeInverse" },
                { Keys.Control | Keys.T,                 "MarqueeTransform" },
                { Keys.Control | Keys.Shift | Keys.N,    "NewLayer" },
                { Keys.Control | Keys.E,                 "LayerMergeDown" },
                { Keys.Control | Keys.Oemplus,           "ZoomIn" },
                { Keys.Control | Keys.Add,               "ZoomIn" },
                { Keys.Control | Keys.OemMinus,          "ZoomOut" },
                { Keys.Control | Keys.Subtract,          "ZoomOut" },
                { Keys.Control | Keys.K,                 "EditorSettings" },
                { Keys.F1,                               "OpenManual" },
            };
            foreach (var key in ToolsDefault.Values)
            {
                commands[key] = "ToolChange";
            }
            return commands;
        }
    }

    public static Dictionary<Tools, Keys> ToolsDefault => new()
    {
        { SpriteEditor.Tools.Pen,                Keys.B },
        { SpriteEditor.Tools.Eraser,             Keys.E },
        { SpriteEditor.Tools.Bucket,             Keys.G },
        { SpriteEditor.Tools.Eyedropper,         Keys.I },
        { SpriteEditor.Tools.Move,               Keys.V },
        { SpriteEditor.Tools.Hand,               Keys.H },
        { SpriteEditor.Tools.Zoom,               Keys.Z },
        { SpriteEditor.Tools.Line,               Keys.U },
        { SpriteEditor.Tools.DrawRectangle,      Keys.U },
        { SpriteEditor.Tools.FillRectangle,      Keys.U },
        { SpriteEditor.Tools.DrawEllipse,        Keys.U },
        { SpriteEditor.Tools.FillEllipse,        Keys.U },
        { SpriteEditor.Tools.RectangularMarquee, Keys.M },
        { SpriteEditor.Tools.MagicWand,          Keys.W },
        { SpriteEditor.Tools.MarqueePen,         Keys.L },
    };
}

public class EditorSettingsFrameAnimation
{
    public bool OnionSkinVisible
    {
        get => onionSkinVisible;
        set { if (value != onionSkinVisible) { onionSkinVisible = value; EvOnionSkinVisibleChanged?.Invoke(); } }
    }
    private bool onionSkinVisible = false;

    /// <summary>
    /// 0 to 1; the next frame is drawn at this opacity and the previous one a little fainter.
    /// </summary>
    public float OnionSkinOpacity
    {
        get => onionSkinOpacity;
        set { if (value != onionSkinOpacity) { onionSkinOpacity = value; EvOnionSkinOpacityChanged?.Invoke(); } }
    }
    private float onionSkinOpacity = 0.4f;

    public event Action? EvOnionSkinVisibleChanged;
    public event Action? EvOnionSkinOpacityChanged;
}

public class EditorSettingsSpriteAnimation
{
    public SpriteThumbnailSizeType ThumbnailSize
    {
        get => thumbnailSize;
        set { if (value != thumbnailSize) { thumbnailSize = value; EvThumbnailSizeChanged?.Invoke(); } }
    }
    private SpriteThumbnailSizeType thumbnailSize = SpriteThumbnailSizeType.Medium;

    /// <summary>
    /// Whether the sprite player panel is shown while a sprite-animated canvas is open.
    /// </summary>
    public bool PlayerVisible
    {
        get => playerVisible;
        set { if (value != playerVisible) { playerVisible = value; EvPlayerVisibleChanged?.Invoke(); } }
    }
    private bool playerVisible = false;

    public event Action? EvThumbnailSizeChanged;
    public event Action? EvPlayerVisibleChanged;

    /// <summary>
    /// Unscaled thumbnail size in the sprite list.
    /// </summary>
    public Size GetThumbnailSize() => ThumbnailSize switch
    {
        SpriteThumbnailSizeType.Small => new(48, 24),
        SpriteThumbnailSizeType.Large => new(96, 48),
        _ => new(72, 36),
    };
}

/// <summary>
/// Options of each tool. EvChanged fires on any change, after the option's own event if it has one.
/// </summary>
public class EditorSettingsToolOptions
{
    public int  PenLineWidth           { get => penLineWidth;           set => set(ref penLineWidth, value); }
    public bool PenLineSmoothing       { get => penLineSmoothing;       set => set(ref penLineSmoothing, value); }
    public int  EraserLineWidth        { get => eraserLineWidth;        set => set(ref eraserLineWidth, value); }
    public bool EraserLineSmoothing    { get => eraserLineSmoothing;    set => set(ref eraserLineSmoothing, value); }
    public int  LineLineWidth          { get => lineLineWidth;          set => set(ref lineLineWidth, value); }
    public int  ShapeLineWidth         { get => shapeLineWidth;         set => set(ref shapeLineWidth, value); }
    public bool BucketCurrentOnly      { get => bucketCurrentOnly;      set => set(ref bucketCurrentOnly, value); }
    public bool BucketOutlineFill      { get => bucketOutlineFill;      set => set(ref bucketOutlineFill, value); }
    public bool EyedropperCurrentOnly  { get => eyedropperCurrentOnly;  set => set(ref eyedropperCurrentOnly, value); }
    public bool MagicWandCurrentOnly   { get => magicWandCurrentOnly;   set => set(ref magicWandCurrentOnly, value); }
    public bool MagicWandSelectAll     { get => magicWandSelectAll;     set => set(ref magicWandSelectAll, value); }
    public int  MarqueePenLineWidth    { get => marqueePenLineWidth;    set => set(ref marqueePenLineWidth, value); }
    public bool MarqueeTransparentMode
    {
        get => marqueeTransparentMode;
        set
        {
            if (value != marqueeTransparentMode)
            {
                marqueeTransparentMode = value;
                EvMarqueeTransparentModeChanged?.Invoke();
                EvChanged?.Invoke();
            }
        }
    }

    private int  penLineWidth = 1;
    private bool penLineSmoothing = false;
    private int  eraserLineWidth = 4;
    private bool eraserLineSmoothing = false;
    private int  lineLineWidth = 1;
    private int  shapeLineWidth = 1;
    private bool bucketCurrentOnly = false;
    private bool bucketOutlineFill = false;
    private bool eyedropperCurrentOnly = false;
    private bool magicWandCurrentOnly = false;
    private bool magicWandSelectAll = false;
    private int  marqueePenLineWidth = 4;
    private bool marqueeTransparentMode = true;

    public event Action? EvChanged;
    public event Action? EvMarqueeTransparentModeChanged;

    private void set<T>(ref T field, T value)
    {
        if (!EqualityComparer<T>.Default.Equals(field, value))
        {
            field = value;
            EvChanged?.Invoke();
        }
    }
}

/// <summary>
/// One docked column of the layout preset: its panels from top to bottom, stored as EditorPanelType
/// numbers.
/// </summary>
public class EditorSettingsLayoutPresetDockedContainer
{
    public int[] Panels { get; set; } = [];

    public List<EditorPanelType> GetPanelTypes() => Panels.Select(x => (EditorPanelType)x).ToList();
    public void SetPanelTypes(List<EditorPanelType> panels) => Panels = panels.Select(x => (int)x).ToArray();

    public bool Contains(EditorPanelType panel) => Panels.Contains((int)panel);

    /// <summary>
    /// -1 when the panel is not in this container.
    /// </summary>
    public int IndexOf(EditorPanelType panel) => Array.IndexOf(Panels, (int)panel);
}

/// <summary>
/// Bounds of one panel in unscaled pixels: the size it is given when docked, and also the position
/// of its window when it floats.
/// </summary>
public class EditorSettingsLayoutPresetPanel
{
    public int X { get; set; }
    public int Y { get; set; }
    public int W { get; set; }
    public int H { get; set; }

    [JsonIgnore]
    public Rectangle Bounds
    {
        get => new(X, Y, W, H);
        set { X = value.X; Y = value.Y; W = value.Width; H = value.Height; }
    }
}
