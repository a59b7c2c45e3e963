/*
 * View model for the palette color list and its context menu. Each drag gesture creates a context
 * object on start, updates it on move, commits through PaletteOperationAppService on end and drops
 * it on cancel. While a context exists, GetItemsInfo returns a preview of the list rearranged by
 * that context instead of the service's items. EvListUpdated fires for preview changes and for
 * service list updates, and it also refreshes the marquee flags. Enabled is true only in normal
 * mode with a current canvas.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Palette;
using SpriteEditor.Resources;

namespace SpriteEditor.ViewModel;

/// <summary>
/// Each menu action is forwarded as a named command to the shared command executor.
/// </summary>
internal class PaletteListContextMenuViewModel
{
    public readonly BindManager Bind;
    private CommandExecutorAppService cmd;

    public PaletteListContextMenuViewModel(ViewModelArgs args)
    {
        Bind = args.BindManager;
        cmd = args.App.Command.Executor;
    }

    public void DuplicateColors() => cmd.Execute(CmdName.DuplicateColors);

    public void CutColors() => cmd.Execute(CmdName.CutColors);

    public void CopyColors() => cmd.Execute(CmdName.CopyColors);

    public void PasteColors() => cmd.Execute(CmdName.PasteColors);

    public void DeleteColors() => cmd.Execute(CmdName.DeleteColors);
}

internal class PaletteListViewModel
{
    public readonly PaletteListContextMenuViewModel ContextMenuViewModel;
    public readonly BindManager Bind;
    public readonly BindingObject<bool> Enabled = new();
    public readonly BindingObject<PaletteToolType> CurrentTool;
    public readonly BindingObject<bool> MarqueeEnabled;
    public readonly BindingObject<bool> MarqueeFloating;
    private PaletteStateAppService state;
    private PaletteListAppService list;
    private PaletteOperationAppService operation;
    /// <summary>
    /// Each field is non-null only while a drag of that kind is in progress; GetItemsInfo and the
    /// marquee flag depend on which ones are set.
    /// </summary>
    private PaletteListContextCursorDrag? ctxCursorDrag;
    private PaletteListContextMarqueeSelectDrag? ctxMarqueeSelectDrag;
    private PaletteListContextMarqueeSlideDrag? ctxMarqueeSlideDrag;
    private PaletteListContextMarqueeFloatDrag? ctxMarqueeFloatDrag;
    private EditorStatusNotifierAppService editorStatus;
    private CommandExecutorAppService cmd;
    private StatusDisplaySetterForPaletteAppService statusDisplay;
    /// <summary>
    /// Stays -1 until the first marquee-select drag ends, then holds that drag's end index and is
    /// passed to the next select drag's constructor.
    /// </summary>
    private int lastSelectedIndex = -1;

    public event Action? EvListUpdated;

    public PaletteListViewModel(ViewModelArgs args)
    {
        state = args.App.Palette.State;
        state.EvCurrentToolChanged += updateCurrentTool;
        list = args.App.Palette.List;
        list.EvUpdated += onListUpdated;
        editorStatus = args.App.Editor.StatusNotifier;
        editorStatus.EvModeChanged += setEnabled;
        editorStatus.EvHasCurrentCanvasChanged += setEnabled;
        cmd = args.App.Command.Executor;
        statusDisplay = args.App.StatusDisplay.Palette;
        operation = args.App.Palette.Operation;
        CurrentTool = new();
        MarqueeEnabled = new();
        MarqueeFloating = new();
        Bind = args.BindManager;
        ContextMenuViewModel = new(args);

        // Attached to this class's own event, so both flags are refreshed on drag previews as well
        // as on service list updates.
        EvListUpdated += updateMarqueeEnabled;
        EvListUpdated += updateMarqueeFloating;

        setEnabled();
        updateCurrentTool();
        updateMarqueeEnabled();
    }

    private void setEnabled()
    {
        Enabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
    }

    private void updateCurrentTool()
    {
        CurrentTool.SetValue(state.CurrentTool);
    }

    private void updateMarqueeEnabled()
    {
        // True while a select drag is running, even before any marquee exists in the service, so
        // the view can show it during the drag.
        MarqueeEnabled.SetValue(list.ExistsMarquee || ctxMarqueeSelectDrag != null);
    }

    private void updateMarqueeFloating()
    {
        MarqueeFloating.SetValue(list.IsFloating);
    }

    public void Focus()
    {
        cmd.SetTarget(CommandTargetType.Palette);
    }

    public void ShortcutKeyDown(EditorKeyEventArgs e)
    {
        cmd.ExecuteShortcut(e.KeyData);
    }

    public void SendColumnCount(int count)
    {
        state.SetColumn(count);
    }

    public void SetStatusDisplay(int index)
    {
        statusDisplay.Set(index);
    }

    public void ClearStatusDisplay()
    {
        statusDisplay.Clear();
    }

    /// <summary>
    /// Contexts are checked in a fixed order and the first non-null one builds the preview; only
    /// the float drag also needs the real colors.
    /// </summary>
    public IReadOnlyList<PaletteListItemInformation> GetItemsInfo()
    {
        if (ctxCursorDrag != null)
        {
            return ctxCursorDrag.Convert(list.Items);
        }
        else if (ctxMarqueeSelectDrag != null)
        {
            return ctxMarqueeSelectDrag.Convert(list.Items);
        }
        else if (ctxMarqueeSlideDrag != null)
        {
            return ctxMarqueeSlideDrag.Convert(list.Items);
        }
        else if (ctxMarqueeFloatDrag != null)
        {
            return ctxMarqueeFloatDrag.Convert(list.Items, list.GetRealColors());
        }
        else
        {
            return list.Items;
        }
    }

    public void SetMainColorIndex(byte index)
    {
        operation.SetMainColorIndex(index);
    }

    public void SetSubColorIndex(byte index)
    {
        operation.SetSubColorIndex(index);
    }

    /// <summary>
    /// No event is raised here; the preview first changes on a move to a different index.
    /// </summary>
    public void CursorDragStart(byte targetIndex)
    {
        ctxCursorDrag = new PaletteListContextCursorDrag(targetIndex);
    }

    /// <summary>
    /// DragMove returns true only when the index changed, so repeated moves over the same cell
    /// cause no redraw.
    /// </summary>
    public void CursorDragMove(byte moveToIndex)
    {
        if (ctxCursorDrag != null && ctxCursorDrag.DragMove(moveToIndex))
        {
            EvListUpdated?.Invoke();
        }
    }

    public void CursorDragEnd()
    {
        if (ctxCursorDrag != null)
        {
            // Commits a one-color move, then clears the context and notifies so the view drops the
            // preview and shows the service's list.
            operation.MoveColor([ctxCursorDrag.TargetIndex], ctxCursorDrag.MoveToIndex);
            ctxCursorDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    public void CursorDragCancel()
    {
        if (ctxCursorDrag != null)
        {
            ctxCursorDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    public void DisableMarquee()
    {
        operation.DisableMarquee();
    }

    public void MarqueeSelectDragStart(byte targetIndex, bool isAdd, bool isContiguous)
    {
        // The incoming isContiguous value is replaced, so the select drag is always built with
        // false.
        isContiguous = false;
        ctxMarqueeSelectDrag = new PaletteListContextMarqueeSelectDrag(targetIndex, isAdd, isContiguous, lastSelectedIndex);
        // Raised at start so MarqueeEnabled turns true before the first move.
        EvListUpdated?.Invoke();
    }

    public void MarqueeSelectDragMove(byte index)
    {
        if (ctxMarqueeSelectDrag != null && ctxMarqueeSelectDrag.DragMove(index))
        {
            EvListUpdated?.Invoke();
        }
    }

    public void MarqueeSelectDragEnd()
    {
        if (ctxMarqueeSelectDrag != null)
        {
            // The drag's mask becomes the marquee, and its end index is kept for the next select
            // drag.
            operation.SetMarquee(ctxMarqueeSelectDrag.GetMask());
            lastSelectedIndex = ctxMarqueeSelectDrag.EndIndex;
            ctxMarqueeSelectDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    public void MarqueeSelectDragCancel()
    {
        if (ctxMarqueeSelectDrag != null)
        {
            ctxMarqueeSelectDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    /// <summary>
    /// Does nothing without an existing marquee, so later move, end and cancel calls also do
    /// nothing; a floating marquee gets a float drag, otherwise a slide drag.
    /// </summary>
    public void MarqueeTranslateDragStart(byte targetIndex)
    {
        if (list.ExistsMarquee)
        {
            if (list.IsFloating)
            {
                ctxMarqueeFloatDrag = new PaletteListContextMarqueeFloatDrag(targetIndex);
            }
            else
            {
                ctxMarqueeSlideDrag = new PaletteListContextMarqueeSlideDrag(targetIndex);
            }
        }
    }

    public void MarqueeTranslateDragMove(byte index)
    {
        if (ctxMarqueeFloatDrag != null)
        {
            if (ctxMarqueeFloatDrag.DragMove(index))
            {
                EvListUpdated?.Invoke();
            }
        }
        else if (ctxMarqueeSlideDrag != null && ctxMarqueeSlideDrag.DragMove(index))
        {
            EvListUpdated?.Invoke();
        }
    }

    public void MarqueeTranslateDragEnd()
    {
        if (ctxMarqueeFloatDrag != null)
        {
            // The drop location is computed against the current items and handed to the service as
            // the floating selection's new place.
            int moveToIndex = ctxMarqueeFloatDrag.GetMoveToIndex(list.Items);
            operation.SetFloatingLocation(moveToIndex);
            ctxMarqueeFloatDrag = null;
            EvListUpdated?.Invoke();
        }
        else if (ctxMarqueeSlideDrag != null)
        {
            var (targetIndexes, moveToIndex) = ctxMarqueeSlideDrag.GetTargetsAndMoveToIndex(list.Items);
            // An empty target list means the block would not move, so no operation is issued, but
            // the context is still cleared.
            if (targetIndexes.Length != 0)
            {
                operation.MoveColor(targetIndexes, moveToIndex);
            }
            ctxMarqueeSlideDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    public void MarqueeTranslateDragCancel()
    {
        if (ctxMarqueeFloatDrag != null)
        {
            ctxMarqueeFloatDrag = null;
            EvListUpdated?.Invoke();
        }
        else if (ctxMarqueeSlideDrag != null)
        {
            ctxMarqueeSlideDrag = null;
            EvListUpdated?.Invoke();
        }
    }

    private void onListUpdated()
    {
        EvListUpdated?.Invoke();
    }
}

/// <summary>
/// Previews and computes sliding the selected block of colors so that the grabbed color follows the
/// pointer, with the block kept together.
/// </summary>
internal class PaletteListContextMarqueeSlideDrag
{
    private byte targetIndex;
    private byte targetMoveToIndex;

    public byte MoveToIndex { get; private set; }
    public byte[] TargetIndexes { get; private set; } = [];

    public PaletteListContextMarqueeSlideDrag(byte targetIndex)
    {
        this.targetIndex = targetIndex;
        targetMoveToIndex = targetIndex;
    }

    /// <summary>
    /// Returns true only when the pointer index differs from the last one, letting callers skip
    /// redundant updates.
    /// </summary>
    public bool DragMove(byte targetMoveToIndex)
    {
        if (targetMoveToIndex != this.targetMoveToIndex)
        {
            this.targetMoveToIndex = targetMoveToIndex;
            return true;
        }
        else
        {
            return false;
        }
    }

    public IReadOnlyList<PaletteListItemInformation> Convert(IReadOnlyList<PaletteListItemInformation> items)
    {
        // If the grabbed color is not selected, there is nothing to slide and the list is shown
        // unchanged.
        if (items.Count == 0 || !items[targetIndex].Selected)
        {
            return items;
        }
        var sel = new List<PaletteListItemInformation>();
        var selIndex = -1;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Selected)
            {
                // selIndex records where the grabbed color sits within the selected block.
                if (i == targetIndex)
                {
                    selIndex = sel.Count;
                }
                sel.Add(items[i]);
            }
        }
        if (selIndex == -1)
        {
            return items;
        }
        // Block start is the pointer index minus the grabbed offset, clamped to 1 through 256 -
        // count. For example, with 10, 11 and 12 selected and 11 grabbed (offset 1), a pointer at
        // 5 gives 4; a pointer at 0 gives -1, clamped to 1; three selected colors can start no
        // later than 253.
        var moveToIndex = Nztk.Clamp(targetMoveToIndex - selIndex, 1, 256 - sel.Count);
        var newItems = items.ToList();
        // The selected colors are removed first, so the start index counts positions in the
        // remaining list, and the block ends up occupying start through start + count - 1.
        newItems.RemoveAll(x => x.Selected);
        newItems.InsertRange(moveToIndex, sel);
        return newItems;
    }

    /// <summary>
    /// Uses the same start calculation as Convert, but returns the original indexes of the selected
    /// colors and the start index.
    /// </summary>
    public (byte[] targetIndexes, byte moveToIndex) GetTargetsAndMoveToIndex(IReadOnlyList<PaletteListItemInformation> items)
    {
        if (items.Count == 0 || !items[targetIndex].Selected)
        {
            return ([], 0);
        }
        var sel = new List<byte>();
        var selIndex = -1;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Selected)
            {
                if (i == targetIndex)
                {
                    selIndex = sel.Count;
                }
                sel.Add((byte)i);
            }
        }
        if (selIndex == -1)
        {
            return ([], 0);
        }
        var trueMoveToIndex = Nztk.Clamp(targetMoveToIndex - selIndex, 1, 256 - sel.Count);
        // If every selected index already equals start plus its position, as with 4, 5, 6 and
        // start 4, nothing would move, and the empty result tells the caller to skip the
        // operation.
        for (int i = 0; i < sel.Count; i++)
        {
            if (sel[i] != i + trueMoveToIndex)
            {
                return (sel.ToArray(), (byte)trueMoveToIndex);
            }
        }
        return ([], 0);
    }
}
