/*
 * Applies canvas-edit commands to the UI state: choosing the current group or canvas, adding,
 * inserting, removing and moving canvases between group lists, and forwarding keys to the current
 * group. Each changing path ends in updateState, which also runs on every editor mode change and
 * recomputes each group's mode, workspace flag and tab-list flag. Removals go through
 * refreshCurrentCanvas, which selects a neighbouring canvas. When a group's list empties, it
 * removes the group and moves the current group elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpriteEditor;

internal class UiStateOperatorCanvasEdit
{
    UiState uiState;
    ModelProvider models;

    public UiStateOperatorCanvasEdit(UiState uiState, ModelProvider models)
    {
        this.uiState = uiState;
        this.models = models;

        uiState.EvEditorModeChanged += updateState;
    }

    private void updateState()
    {
        // Works on an array copy of the groups. Mode is set first because updateGroupWorkspace
        // reads group.Mode.
        foreach (var group in uiState.CanvasEdit.Groups.ToArray())
        {
            updateGroupMode(group);
            updateGroupWorkspace(group);
            updateGroupTabList(group);
        }
    }

    private void updateGroupMode(UiStateCanvasEditGroup group)
    {
        // Only the current group mirrors the editor mode. An editor mode not listed below, such as
        // SpriteAnimationPlayOnCanvas, makes it Disabled, and every other group is set to Normal.
        if (group == uiState.CanvasEdit.Current)
        {
            if (uiState.EditorMode == UiStateEditorModeType.Normal)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.Normal;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.SubWindowCanvasSize)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.CanvasSize;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.SubWindowGridSize)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.GridSize;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.SubWindowTransformMarquee)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.TransformMarquee;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.FrameAnimationPlay)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.FrameAnimationPlay;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.SpriteAnimationAddFrame)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.AddSpriteFrame;
            }
            else if (uiState.EditorMode == UiStateEditorModeType.SubWindowShiftColorIndex)
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.ShiftColorIndex;
            }
            else
            {
                group.Mode.Value = UiStateCanvasEditGroupModeType.Disabled;
            }
        }
        else
        {
            group.Mode.Value = UiStateCanvasEditGroupModeType.Normal;
        }
    }

    private void updateGroupWorkspace(UiStateCanvasEditGroup group)
    {
        bool isCurrent = group == uiState.CanvasEdit.Current;
        bool isNormalMode = uiState.EditorMode == UiStateEditorModeType.Normal;
        bool isGroupStateDisabled = group.Mode.Value == UiStateCanvasEditGroupModeType.Disabled;

        // With the editor in SubWindowCanvasSize, the current group (mode CanvasSize) stays
        // enabled, but the other groups are disabled because the editor is not Normal.
        group.Workspace.Enabled.Value = (isCurrent || isNormalMode) && !isGroupStateDisabled;
    }

    private void updateGroupTabList(UiStateCanvasEditGroup group)
    {
        // Tabs can be switched only in Normal editor mode, the same for every group.
        group.TabList.Enabled.Value = uiState.EditorMode == UiStateEditorModeType.Normal;
    }

    public void SetCurrentGroup(int groupHash)
    {
        uiState.CanvasEdit.SetCurrent(groupHash);
        uiState.CurrentCanvas.Set(uiState.CanvasEdit.Current.Canvas);
        updateState();
    }

    public void SetCurrentCanvasInGroup(int canvasHash)
    {
        // The group is found through the canvas, so the canvas must already belong to a group. The
        // global current canvas changes only when that group is current.
        var group = uiState.CanvasEdit.Groups.GetByCanvasHash(canvasHash);
        var canvas = uiState.CanvasCollection.Get(canvasHash);
        group.Slot.Set(canvas);
        if (group == uiState.CanvasEdit.Current)
        {
            uiState.CurrentCanvas.Set(group.Canvas);
        }
        updateState();
    }

    public void InsertCanvasToList(int groupID, int index, ICanvas canvas)
    {
        var group = uiState.CanvasEdit.Groups.Get(groupID);
        group.CanvasList.Insert(index, canvas);
        updateState();
    }

    public void AddCanvasToList(int groupID, ICanvas canvas)
    {
        var group = uiState.CanvasEdit.Groups.Get(groupID);
        group.CanvasList.Add(canvas);
        updateState();
    }

    public void RemoveCanvasFromList(int groupID, ICanvas canvas)
    {
        var group = uiState.CanvasEdit.Groups.Get(groupID);
        // The index is read before removal so refreshCurrentCanvas can pick the tab that slides
        // into the same position.
        int nextCurrentCandidateIndex = group.CanvasList.IndexOf(canvas);
        group.CanvasList.Remove(canvas);
        refreshCurrentCanvas(groupID, nextCurrentCandidateIndex);
        updateState();
    }

    public void MoveCanvas(int groupID, int index, ICanvas canvas)
    {
        var fromGroup = uiState.CanvasEdit.Groups.GetByCanvasHash(canvas.ID);
        int nextCurrentCandidateIndex = fromGroup.CanvasList.IndexOf(canvas);
        var toGroup = uiState.CanvasEdit.Groups.Get(groupID);
        fromGroup.CanvasList.Remove(canvas);
        if (fromGroup != toGroup)
        {
            // Leaving the source group may drop its slot canvas from its list, so the group gets a
            // new selection, or is removed if it is now empty.
            refreshCurrentCanvas(fromGroup.ID, nextCurrentCandidateIndex);
        }
        else
        {
            // Inside one group, removal shifts later tabs left, so a target after the old position
            // drops by one. Moving A from 0 to 3 in A,B,C,D inserts at 2 and gives B,C,A,D.
            if (index > nextCurrentCandidateIndex)
            {
                index -= 1;
            }
        }
        InsertCanvasToList(groupID, index, canvas);
    }

    private void refreshCurrentCanvas(int groupID, int nextCurrentCandidateIndex)
    {
        var group = uiState.CanvasEdit.Groups.Get(groupID);
        // Nothing happens when the group has no slot canvas or its slot canvas is still in the
        // list.
        if (group.Canvas != null)
        {
            if (!group.CanvasList.Contains(group.Canvas))
            {
                if (group.CanvasList.Count > 0)
                {
                    // The old index is capped at the last index. Removing the last of three tabs
                    // (index 2) leaves two and selects index 1, while removing index 0 selects the
                    // new index 0.
                    int index = Brabenia.Min(nextCurrentCandidateIndex, group.CanvasList.Count - 1);
                    SetCurrentCanvasInGroup(group.CanvasList[index].ID);
                }
                else
                {
                    removeGroup(groupID);
                }
            }
        }
    }

    private void removeGroup(int groupHash)
    {
        var group = uiState.CanvasEdit.Groups.Get(groupHash);
        uiState.CanvasEdit.Groups.Remove(groupHash);
        // If the removed group was current, the first remaining group becomes current; if none
        // remain, the current group and the global current canvas are both cleared.
        if (group == uiState.CanvasEdit.Current)
        {
            if (uiState.CanvasEdit.Groups.Count == 0)
            {
                uiState.CanvasEdit.ClearCurrent();
                uiState.CurrentCanvas.Remove();
            }
            else
            {
                SetCurrentGroup(uiState.CanvasEdit.Groups.ToArray()[0].ID);
            }
        }
    }

    public void KeyDown(EditorKeyEventArgs e)
    {
        // Keys go only to the current group and are dropped when there is none.
        if (uiState.CanvasEdit.Current != null)
        {
            uiState.CanvasEdit.Current.KeyDown(e);
        }
    }

    public void KeyUp(EditorKeyEventArgs e)
    {
        if (uiState.CanvasEdit.Current != null)
        {
            uiState.CanvasEdit.Current.KeyUp(e);
        }
    }
}
