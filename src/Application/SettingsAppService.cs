/*
 * Exposes the editor settings to the views through four services that the container builds once.
 * Each service holds references to parts of the shared settings and reads or writes them on every
 * access, so no service keeps a value of its own. Setters write straight into the live settings,
 * and the theme setter also switches the theme in use. The tool options service and the providing
 * service each turn the settings' own change events into a single EvChanged, so a view rereads its
 * values after any of the changes they listen to.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application
{
    /// <summary>
    /// The services over the editor settings, built once: the preferences of the settings dialog,
    /// the tool options, the main window's bounds and the values the views bind to.
    /// </summary>
    internal class SettingsAppService
    {
        public readonly EditorSettingsAppService EditorSettings;
        public readonly ToolOptionsAppService ToolOptions;
        public readonly MainWindowSettingsAppService MainWindow;
        public readonly SettingsProvidingAppService SettingsProvider;

        /// <summary>
        /// Each service gets only the part of the settings it uses. SettingsProvider also gets the
        /// recent files, so changes to that list raise the same EvChanged as its settings values.
        /// </summary>
        public SettingsAppService(EditorDomainFactory domains, EditorServiceFactory services, AppHelperFactory helpers, DiContainer di)
        {
            EditorSettings = new EditorSettingsAppService(domains.Settings, domains.Theme);
            ToolOptions = new ToolOptionsAppService(domains.Settings.ToolOptions);
            MainWindow = new MainWindowSettingsAppService(domains.Settings.MainWindow);
            SettingsProvider = new SettingsProvidingAppService(domains.Settings, services.RecentFiles);
        }
    }

    /// <summary>
    /// The preferences of the settings dialog. Each setter writes the live settings, so the editor
    /// shows a change at once; the dialog restores the old values on cancel.
    /// </summary>
    internal class EditorSettingsAppService
    {
        private EditorSettings settings;
        private SqTheme theme;

        public EditorSettingsAppService(EditorSettings settings, SqTheme theme)
        {
            this.settings = settings;
            this.theme = theme;
        }

        /// <summary>
        /// Setting the theme also swaps the theme in use, which rebuilds the styles.
        /// </summary>
        public ThemeId Theme
        {
            // Reads the theme in use rather than the stored string, so it shows what the editor
            // currently applies.
            get => theme.Id;
            set
            {
                // The settings store the theme as the lower-case name of the enum member, so a
                // member X is stored as "x".
                settings.Main.Theme = value.ToString().ToLowerInvariant();
                theme.Set(value);
            }
        }

        public DrawingRightToolType RightClickInDrawingTools
        {
            get => settings.CanvasEdit.GetDrawingRightTool();
            set => settings.CanvasEdit.SetDrawingRightTool(value);
        }

        public bool ScrollBarsConnected
        {
            get => settings.CanvasEdit.ScrollBarsConnected;
            set => settings.CanvasEdit.ScrollBarsConnected = value;
        }

        /// <summary>
        /// Nothing is checked here: zero, negative or very large values reach the settings as
        /// given, and any limit is up to the settings.
        /// </summary>
        public int UndoLimit
        {
            get => settings.CanvasEdit.UndoLimit;
            set => settings.CanvasEdit.UndoLimit = value;
        }

        /// <summary>
        /// Like the other float values, this passes through unclamped; the range is whatever the
        /// settings accept.
        /// </summary>
        public float GridLargeOpacity
        {
            get => settings.CanvasEdit.GridLargeOpacity;
            set => settings.CanvasEdit.GridLargeOpacity = value;
        }

        public GridSmallDisplayType GridSmallDisplayType
        {
            get => settings.CanvasEdit.GetGridSmallDisplayType();
            set => settings.CanvasEdit.SetGridSmallDisplayType(value);
        }

        public bool MatchBackgroundToGrid
        {
            get => settings.CanvasEdit.MatchBackgroundToGrid;
            set => settings.CanvasEdit.MatchBackgroundToGrid = value;
        }

        public bool IsZoomIgnored
        {
            get => settings.CanvasEdit.IsZoomIgnored;
            set => settings.CanvasEdit.IsZoomIgnored = value;
        }

        public bool AutoSwitchOnGridVisibility
        {
            get => settings.CanvasEdit.AutoSwitchOnGridVisibility;
            set => settings.CanvasEdit.AutoSwitchOnGridVisibility = value;
        }

        public int BackgroundPatternSize
        {
            get => settings.CanvasEdit.BackgroundPatternSize;
            set => settings.CanvasEdit.BackgroundPatternSize = value;
        }

        /// <summary>
        /// A write here changes the same value that SettingsProvider.PaletteChipSize reads, and
        /// SettingsProvider raises EvChanged when the settings report a chip size change.
        /// </summary>
        public Size PaletteChipSize
        {
            get => settings.Palette.ChipSize;
            set => settings.Palette.ChipSize = value;
        }

        public float OnionSkinOpacity
        {
            get => settings.FrameAnimation.OnionSkinOpacity;
            set => settings.FrameAnimation.OnionSkinOpacity = value;
        }

        public SpriteThumbnailSizeType ThumbnailSizeType
        {
            get => settings.SpriteAnimation.ThumbnailSize;
            set => settings.SpriteAnimation.ThumbnailSize = value;
        }
    }

    /// <summary>
    /// The options of each drawing tool. EvChanged follows any change of any option.
    /// </summary>
    internal class ToolOptionsAppService
    {
        private EditorSettingsToolOptions options;

        /// <summary>
        /// Raised from the options' own event, so it also fires for changes made through other
        /// references to the same options, not only through these setters.
        /// </summary>
        public event Action? EvChanged;

        public ToolOptionsAppService(EditorSettingsToolOptions options)
        {
            this.options = options;
            options.EvChanged += () => EvChanged?.Invoke();
        }

        /// <summary>
        /// Every property below reads and writes the shared options on each access; this service
        /// stores no copy of any option.
        /// </summary>
        public int PenLineWidth { get => options.PenLineWidth; set => options.PenLineWidth = value; }
        public bool PenLineSmoothing { get => options.PenLineSmoothing; set => options.PenLineSmoothing = value; }
        public int EraserLineWidth { get => options.EraserLineWidth; set => options.EraserLineWidth = value; }
        public bool EraserLineSmoothing { get => options.EraserLineSmoothing; set => options.EraserLineSmoothing = value; }
        public int LineLineWidth { get => options.LineLineWidth; set => options.LineLineWidth = value; }
        public int ShapeLineWidth { get => options.ShapeLineWidth; set => options.ShapeLineWidth = value; }
        public bool BucketCurrentOnly { get => options.BucketCurrentOnly; set => options.BucketCurrentOnly = value; }
        public bool BucketOutlineFill { get => options.BucketOutlineFill; set => options.BucketOutlineFill = value; }
        public bool EyedropperCurrentOnly { get => options.EyedropperCurrentOnly; set => options.EyedropperCurrentOnly = value; }
        public bool MagicWandCurrentOnly { get => options.MagicWandCurrentOnly; set => options.MagicWandCurrentOnly = value; }
        public bool MagicWandSelectAll { get => options.MagicWandSelectAll; set => options.MagicWandSelectAll = value; }
        public int MarqueePenLineWidth { get => options.MarqueePenLineWidth; set => options.MarqueePenLineWidth = value; }
        public bool MarqueeTransparentMode { get => options.MarqueeTransparentMode; set => options.MarqueeTransparentMode = value; }
    }

    /// <summary>
    /// The main window's bounds and maximised state, kept in the settings as the window changes.
    /// </summary>
    internal class MainWindowSettingsAppService
    {
        private EditorSettingsMainWindow settings;

        public MainWindowSettingsAppService(EditorSettingsMainWindow settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// The getter builds a new value from four separate stored numbers on each read, so
        /// changing the returned value does not change the settings; assign the whole bounds back
        /// instead.
        /// </summary>
        public Rectangle WindowBounds
        {
            get => new(settings.X, settings.Y, settings.Width, settings.Height);
            set
            {
                // The four numbers are written one after another, so the settings briefly hold a
                // mix of old and new fields between these lines.
                settings.X = value.X;
                settings.Y = value.Y;
                settings.Width = value.Width;
                settings.Height = value.Height;
            }
        }

        /// <summary>
        /// Stored apart from WindowBounds; setting one never changes the other.
        /// </summary>
        public bool WindowMaximized
        {
            get => settings.Maximized;
            set => settings.Maximized = value;
        }
    }

    /// <summary>
    /// The settings that menus and panels show. EvChanged follows a change of any of them.
    /// </summary>
    internal class SettingsProvidingAppService
    {
        private EditorSettings settings;
        private RecentFilesService recentFiles;

        public event Action? EvChanged;

        /// <summary>
        /// ToArray gives each caller a new array on every read, so a held array does not follow
        /// later changes to the recent files.
        /// </summary>
        public string[] RecentFiles => recentFiles.Items.ToArray();
        /// <summary>
        /// Each value read here has its change event subscribed in the constructor, so after
        /// EvChanged a view can reread any of them and get the current setting.
        /// </summary>
        public bool ScrollBarsConnected => settings.CanvasEdit.ScrollBarsConnected;
        public bool GridSnap => settings.CanvasEdit.GridSnap;
        public Size PaletteChipSize => settings.Palette.ChipSize;
        public bool OnionskinVisible => settings.FrameAnimation.OnionSkinVisible;
        public bool SpritePlayerVisible => settings.SpriteAnimation.PlayerVisible;

        public SettingsProvidingAppService(EditorSettings settings, RecentFilesService recentFiles)
        {
            this.settings = settings;
            this.recentFiles = recentFiles;
            // All six sources raise the same EvChanged with no detail of which one changed, so a
            // handler must reread every value it shows.
            recentFiles.EvChanged += onChanged;
            settings.CanvasEdit.EvScrollBarsConnectedChanged += onChanged;
            settings.CanvasEdit.EvGridSnapChanged += onChanged;
            settings.Palette.EvChipSizeChanged += onChanged;
            settings.FrameAnimation.EvOnionSkinVisibleChanged += onChanged;
            settings.SpriteAnimation.EvPlayerVisibleChanged += onChanged;
        }

        private void onChanged() => EvChanged?.Invoke();
    }
}
