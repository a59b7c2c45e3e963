/*
 * Forwards sprite list events and gestures between the view and the sprite services. The context
 * menu model sends clipboard and delete actions as named commands. The list model relays the list
 * service's three events unchanged and passes selection gestures by index to the selection
 * service. It is enabled only with a current canvas, in normal mode or while adding sprites.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

internal class SpriteAnimationListContextMenuViewModel
{
    public readonly BindManager Bind;
    private CommandExecutorAppService cmd;

    public SpriteAnimationListContextMenuViewModel(ViewModelArgs args)
    {
        Bind = args.BindManager;
        cmd = args.App.Command.Executor;
    }

    public void DuplicateSprites() => cmd.Execute(CmdName.DuplicateSprites);

    public void CutSprites() => cmd.Execute(CmdName.CutSprites);

    public void CopySprites() => cmd.Execute(CmdName.CopySprites);

    public void PasteSprites() => cmd.Execute(CmdName.PasteSprites);

    public void DeleteSprites() => cmd.Execute(CmdName.DeleteSprites);
}

internal class SpriteAnimationListViewModel
{
    public readonly SpriteAnimationListContextMenuViewModel ContextMenuViewModel;
    public readonly BindManager Bind;
    public readonly BindingObject<bool> Enabled = new();
    private CommandExecutorAppService cmd;
    private SpriteListAppService list;
    private SpriteSelectionAppService selection;
    private EditorStatusNotifierAppService editorStatus;

    public event Action<SpriteListItemInformation[]>? EvListUpdated;
    public event Action<SpriteListItemInformation>? EvItemUpdated;
    public event Action? EvThumbnailResized;

    public SpriteAnimationListViewModel(ViewModelArgs args)
    {
        ContextMenuViewModel = new(args);
        Bind = args.BindManager;
        cmd = args.App.Command.Executor;
        editorStatus = args.App.Editor.StatusNotifier;
        editorStatus.EvModeChanged += setEnabled;
        editorStatus.EvHasCurrentCanvasChanged += setEnabled;
        setEnabled();

        list = args.App.Sprite.List;
        // The list service's payloads are passed straight through, so the view receives the same
        // item arrays and items the service raised.
        list.EvListUpdated += (x) => { EvListUpdated?.Invoke(x); };
        list.EvItemUpdated += (x) => { EvItemUpdated?.Invoke(x); };
        list.EvThumbnailResized += () => { EvThumbnailResized?.Invoke(); };
        selection = args.App.Sprite.Selection;
    }

    private void setEnabled()
    {
        // Unlike the palette list, this list also stays usable in AddSprite mode; in any other
        // non-normal mode, or with no canvas, it is disabled.
        var enabled = editorStatus.IsModeNormal || editorStatus.Mode == EditorModeType.AddSprite;
        Enabled.SetValue(enabled && editorStatus.HasCurrentCanvas);
    }

    /// <summary>
    /// Makes the sprite list the shared executor's command target.
    /// </summary>
    public void Focus()
    {
        cmd.SetTarget(CommandTargetType.Sprite);
    }

    public void ShortcutKeyDown(EditorKeyEventArgs e)
    {
        cmd.ExecuteShortcut(e.KeyData);
    }

    public void ExclusiveSelect(int index)
    {
        selection.ExclusiveSelect(index);
    }

    public void SwitchCheck(int index)
    {
        selection.SwitchCheck(index);
    }

    public void ContiguousCheck(int index)
    {
        selection.ContiguousCheck(index);
    }

    public void MoveSprites(int index)
    {
        selection.MoveSprites(index);
    }

    /// <summary>
    /// The selection service decides whether the current selection may be moved to this index; the
    /// view can ask before calling MoveSprites.
    /// </summary>
    public bool CanMove(int index)
    {
        return selection.CanMove(index);
    }
}
