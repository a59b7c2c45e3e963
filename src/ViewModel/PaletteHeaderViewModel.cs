/*
 * Mirrors the palette's current tool and whether it may be changed into bindable values, and
 * forwards header actions. The constructor subscribes to the palette state's two events, then
 * pulls both values once so the bindings start filled. Tool changes go through the state service,
 * and CurrentTool follows via the event. The other actions run named commands through the shared
 * executor.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Palette;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

internal class PaletteHeaderViewModel
{
    public readonly BindManager Bind;
    public readonly BindingObject<bool> CanChangeCurrentTool = new();
    public readonly BindingObject<PaletteToolType> CurrentTool;
    private PaletteStateAppService state;
    private CommandExecutorAppService cmd;

    public PaletteHeaderViewModel(ViewModelArgs args)
    {
        state = args.App.Palette.State;
        state.EvCurrentToolChanged += updateCurrentTool;
        state.EvCanChangeCurrentToolChanged += updateCanChangeCurrent;
        cmd = args.App.Command.Executor;
        Bind = args.BindManager;
        CurrentTool = new();

        // Initial pull; after this, values change only when the state service raises its events.
        updateCurrentTool();
        updateCanChangeCurrent();
    }

    private void updateCurrentTool()
    {
        CurrentTool.SetValue(state.CurrentTool);
    }

    private void updateCanChangeCurrent()
    {
        CanChangeCurrentTool.SetValue(state.CanChangeCurrentTool);
    }

    /// <summary>
    /// CurrentTool is not set here; it updates when the state raises EvCurrentToolChanged.
    /// </summary>
    public void SetCurrentTool(PaletteToolType tool)
    {
        state.SetCurrentTool(tool);
    }

    public void SelectColorUp() => cmd.Execute(CmdName.PaletteSelectUp);

    public void SelectColorLeft() => cmd.Execute(CmdName.PaletteSelectLeft);

    public void SelectColorDown() => cmd.Execute(CmdName.PaletteSelectDown);

    public void SelectColorRight() => cmd.Execute(CmdName.PaletteSelectRight);

    /// <summary>
    /// The page and panel arguments select the palette section of the settings and layout dialogs.
    /// </summary>
    public void ShowEditorSettings()
    {
        cmd.Execute(CmdName.EditorSettings, EditorSettingsPageType.Palette);
    }

    public void ShowLayoutSettings()
    {
        cmd.Execute(CmdName.LayoutSettings, EditorPanelType.Palette);
    }
}
