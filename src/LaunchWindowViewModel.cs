/*
 * Exposes the launch window's actions and its recent-file list, and tells the window when the main
 * canvas changes. New, paste and open go through the command executor by name. Recent files go
 * straight to the open service. Any change of the main canvas slot, by whatever route, raises
 * EvCanvasOpened.
 */
using System;
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor;

class LaunchWindowViewModel : IDisposable
{
    public event Action? EvCanvasOpened;
    public readonly BindManager Bind;

    private CommandExecutorAppService cmd;
    private CanvasOpenAppService canvasOpen;
    private SettingsProvidingAppService settings;
    private ReadOnlyCanvasSlot slot;

    public LaunchWindowViewModel(ViewModelArgs args)
    {
        this.Bind = args.BindManager;
        this.cmd = args.App.Command.Executor;
        this.canvasOpen = args.App.Canvas.Open;
        this.settings = args.App.Settings.SettingsProvider;
        this.slot = args.App.Canvas.Registry.MainSlot;

        // This handler stays subscribed for the object's whole life, and only Dispose removes it.
        // Call Dispose when the launch window goes away, or the slot keeps this view model
        // reachable.
        slot.EvChanged += onCurrentCanvasChanged;
    }

    public void Dispose()
    {
        slot.EvChanged -= onCurrentCanvasChanged;
    }

    /// <summary>
    /// Read from the settings service on every access; nothing is cached here.
    /// </summary>
    public string[] RecentFiles => settings.RecentFiles;

    public void New() => cmd.Execute(CmdName.CanvasNew, null);
    public void NewFromClipboard() => cmd.Execute(CmdName.CanvasNewFromClipboard, null);
    public void Open() => cmd.Execute(CmdName.CanvasOpen, null);
    /// <summary>
    /// Goes through the open service directly instead of a command, since it needs a path.
    /// </summary>
    public void OpenRecent(string? filePath)
    {
        // A null path, for example when no entry is selected, does nothing.
        if (filePath != null) canvasOpen.Open(new FilePath(filePath));
    }

    /// <summary>
    /// The handler does not inspect the slot, so every EvChanged is forwarded as EvCanvasOpened.
    /// </summary>
    private void onCurrentCanvasChanged()
    {
        this.EvCanvasOpened?.Invoke();
    }
}
