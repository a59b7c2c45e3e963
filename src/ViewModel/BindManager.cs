/*
 * Fans change notifications from application services out to view-side subscribers, each
 * identified by an arbitrary sender object. Each getter class wraps one or two services, re-raises
 * their change events as its own EvChanged, and exposes current values for callbacks to read.
 * BindManager subscribes to every getter's EvChanged and, when it fires, calls each callback
 * registered for that kind with the getter. A registration method stores the callback under the
 * sender, replacing any earlier one for that sender, and calls it at once so the subscriber starts
 * with current values. Release removes the sender from every kind, Theme included.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

internal class BindManager
{
    public readonly ThemeBindManager Theme;
    /// <summary>
    /// One callback per sender per kind: registering again with the same sender overwrites the old
    /// callback instead of adding a second one.
    /// </summary>
    private Dictionary<object, Action<LanguageGetter>> languageCallbacks = new();
    private Dictionary<object, Action<ShortcutStringGetter>> shortcutCallbacks = new();
    private Dictionary<object, Action<CommandAvailabilityGetter>> availCallbacks = new();
    private Dictionary<object, Action<EditorSettingsGetter>> settingsCallbacks = new();
    private Dictionary<object, Action<ToolOptionsGetter>> toolOptionsCallbacks = new();
    private Dictionary<object, Action<CurrentCanvasStateGetter>> currentCanvasStateCallbacks = new();
    private LanguageGetter languageGetter;
    private ShortcutStringGetter shortcutGetter;
    private CommandAvailabilityGetter availGetter;
    private EditorSettingsGetter settingsGetter;
    private ToolOptionsGetter toolOptionsGetter;
    private CurrentCanvasStateGetter currentCanvasStateGetter;

    /// <summary>
    /// Getters are built and wired once here and live as long as this manager, so every subscriber
    /// of a kind shares the same getter instance.
    /// </summary>
    public BindManager(AppFactory factory)
    {
        Theme = new ThemeBindManager(factory.StylePacks);

        languageGetter = new LanguageGetter(factory.Canvas.Registry);
        languageGetter.EvChanged += onLanguageChanged;

        shortcutGetter = new ShortcutStringGetter(factory.Command.Shortcut);
        shortcutGetter.EvChanged += onShortcutChanged;

        availGetter = new CommandAvailabilityGetter(factory.Command.Availability);
        availGetter.EvChanged += onAvailabilityChanged;

        toolOptionsGetter = new ToolOptionsGetter(factory.Settings.ToolOptions);
        toolOptionsGetter.EvChanged += onToolOptionsChanged;

        settingsGetter = new EditorSettingsGetter(factory.Settings.SettingsProvider, factory.Editor.Layout);
        // This getter raises EvChanged for settings-provider changes and for layout structure
        // updates, so onRecentFilesChanged runs for both.
        settingsGetter.EvChanged += onRecentFilesChanged;

        currentCanvasStateGetter = new CurrentCanvasStateGetter(factory.Canvas.State);
        currentCanvasStateGetter.EvChanged += onCanvasStateChanged;
    }

    /// <summary>
    /// A sender that is never released stays in the dictionaries, and its callbacks keep being
    /// called on every change.
    /// </summary>
    public void Release(object sender)
    {
        Theme.Release(sender);
        languageCallbacks.Remove(sender);
        shortcutCallbacks.Remove(sender);
        availCallbacks.Remove(sender);
        toolOptionsCallbacks.Remove(sender);
        settingsCallbacks.Remove(sender);
        currentCanvasStateCallbacks.Remove(sender);
    }

    /// <summary>
    /// The callback runs immediately with the current getter, and later on every language change;
    /// Shortcut, CommandAvailability, ToolOptions, Settings and CanvasState follow the same pattern
    /// for their kinds.
    /// </summary>
    public void Language(object sender, Action<LanguageGetter> callback)
    {
        languageCallbacks[sender] = callback;
        languageCallbacks[sender](languageGetter);
    }

    public void Shortcut(object sender, Action<ShortcutStringGetter> callback)
    {
        shortcutCallbacks[sender] = callback;
        shortcutCallbacks[sender](shortcutGetter);
    }

    public void CommandAvailability(object sender, Action<CommandAvailabilityGetter> callback)
    {
        availCallbacks[sender] = callback;
        availCallbacks[sender](availGetter);
    }

    public void ToolOptions(object sender, Action<ToolOptionsGetter> callback)
    {
        toolOptionsCallbacks[sender] = callback;
        toolOptionsCallbacks[sender](toolOptionsGetter);
    }

    public void Settings(object sender, Action<EditorSettingsGetter> callback)
    {
        settingsCallbacks[sender] = callback;
        settingsCallbacks[sender](settingsGetter);
    }

    public void CanvasState(object sender, Action<CurrentCanvasStateGetter> callback)
    {
        currentCanvasStateCallbacks[sender] = callback;
        currentCanvasStateCallbacks[sender](currentCanvasStateGetter);
    }

    /// <summary>
    /// Every registered language callback receives the same shared getter, so they all read the
    /// same WindowTitle.
    /// </summary>
    private void onLanguageChanged()
    {
        foreach (var x in languageCallbacks.Values)
        {
            x(languageGetter);
        }
    }

    private void onShortcutChanged()
    {
        foreach (var x in shortcutCallbacks.Values)
        {
            x(shortcutGetter);
        }
    }

    private void onAvailabilityChanged()
    {
        foreach (var x in availCallbacks.Values)
        {
            x(availGetter);
        }
    }

    private void onToolOptionsChanged()
    {
        foreach (var x in toolOptionsCallbacks.Values)
        {
            x(toolOptionsGetter);
        }
    }

    /// <summary>
    /// Runs for any settings-provider change or layout structure update, not only for changes to
    /// recent files.
    /// </summary>
    private void onRecentFilesChanged()
    {
        foreach (var x in settingsCallbacks.Values)
        {
            x(settingsGetter);
        }
    }

    private void onCanvasStateChanged()
    {
        foreach (var x in currentCanvasStateCallbacks.Values)
        {
            x(currentCanvasStateGetter);
        }
    }
}

/// <summary>
/// Relays availability changes and answers per-command queries by asking the service directly, so
/// the result is never cached.
/// </summary>
internal class CommandAvailabilityGetter
{
    private CommandAvailabilityAppService avail;
    public event Action? EvChanged;

    public CommandAvailabilityGetter(CommandAvailabilityAppService avail)
    {
        this.avail = avail;
        // The service event is relayed through an anonymous handler, so this getter fires whenever
        // the service does.
        avail.EvChanged += () => { EvChanged?.Invoke(); };
    }

    public bool Get(CmdName cmd)
    {
        return avail.IsAvailable(cmd);
    }
}

/// <summary>
/// Each property reads the service at access time, so callbacks see the state as of the moment they
/// run.
/// </summary>
internal class CurrentCanvasStateGetter
{
    private CurrentCanvasStateAppService canvasState;

    public bool ViewFlipH => canvasState.ViewFlipH;

    public bool ViewFlipV => canvasState.ViewFlipV;

    public bool GridVisible => canvasState.GridVisible;

    public bool PreviewLocked => canvasState.PreviewLocked;

    public event Action? EvChanged;

    public CurrentCanvasStateGetter(CurrentCanvasStateAppService canvasState)
    {
        this.canvasState = canvasState;
        canvasState.EvChanged += pnChanged;
    }

    private void pnChanged()
    {
        EvChanged?.Invoke();
    }
}

/// <summary>
/// Combines two sources; EvChanged fires when either the settings provider or the layout structure
/// changes.
/// </summary>
internal class EditorSettingsGetter
{
    private SettingsProvidingAppService settings;
    private LayoutAppService layout;

    public string[] RecentFiles => settings.RecentFiles;

    public bool ScrollBarsConnected => settings.ScrollBarsConnected;

    public bool GridSnap => settings.GridSnap;

    public Size PaletteChipSize => settings.PaletteChipSize;

    public bool OnionskinVisible => settings.OnionskinVisible;

    public bool SpritePlayerVisible => settings.SpritePlayerVisible;

    /// <summary>
    /// Unlike the other properties, this one comes from the layout service and not from the
    /// settings provider.
    /// </summary>
    public bool PreviewVisible => layout.GetPreviewVisible();

    public event Action? EvChanged;

    public EditorSettingsGetter(SettingsProvidingAppService settings, LayoutAppService layout)
    {
        this.settings = settings;
        this.layout = layout;
        settings.EvChanged += onChanged;
        layout.EvStructureUpdated += onChanged;
    }

    private void onChanged()
    {
        EvChanged?.Invoke();
    }
}

/// <summary>
/// Builds and caches a window title from the registry's main canvas slot, recomputing it on each of
/// four slot events.
/// </summary>
internal class LanguageGetter
{
    private ReadOnlyCanvasSlot slot;

    public string WindowTitle { get; private set; } = "";

    public event Action? EvChanged;

    public LanguageGetter(CanvasRegistryAppService registry)
    {
        slot = registry.MainSlot;
        slot.EvChanged += setWindowTitle;
        slot.EvEmptied += setWindowTitle;
        slot.EvIsModifiedChanged += setWindowTitle;
        slot.EvFilePathChanged += setWindowTitle;
        // Computed once here so WindowTitle is valid before any slot event; no BindManager handler
        // is attached yet, so the EvChanged raised here reaches no one.
        setWindowTitle();
    }

    private void setWindowTitle()
    {
        if (slot.Canvas != null)
        {
            if (slot.Canvas.IsModified)
            {
                // For example, a modified canvas at path P gives "P* - " followed by the app name;
                // an unmodified one gives "P - " followed by the app name.
                WindowTitle = slot.Canvas.FilePath.FullPath + "*" + " - " + Text.AppName;
            }
            else
            {
                WindowTitle = slot.Canvas.FilePath.FullPath + " - " + Text.AppName;
            }
        }
        else
        {
            // With no canvas in the slot, the title is just the app name.
            WindowTitle = Text.AppName;
        }

        // Raised after every recomputation, even if the title text did not change.
        EvChanged?.Invoke();
    }
}

/// <summary>
/// Supplies display key strings for commands and for tools, and relays the shortcut service's
/// change event.
/// </summary>
internal class ShortcutStringGetter
{
    private ShortcutAppService shortcut;
    public event Action? EvChanged;

    public ShortcutStringGetter(ShortcutAppService shortcut)
    {
        this.shortcut = shortcut;
        shortcut.EvChanged += () => { EvChanged?.Invoke(); };
    }

    public string Get(CmdName cmd)
    {
        return shortcut.GetKeyString(cmd);
    }

    public string Get(Tools tool)
    {
        return shortcut.GetKeyString(tool);
    }
}
