/*
 * Backs the frame animation list. It keeps an Enabled binding in step with the editor mode and
 * current canvas, and re-raises list and item updates from the frame list service. Clicks,
 * reordering and shortcut keys go to the frame selection service and the command executor. Focus
 * sets the executor's target to frames before shortcuts from this list are run.
 */
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using Application = SpriteEditor.Application;
using System;
using System.Collections.Generic;

namespace SpriteEditor.ViewModel
{
    internal class FrameAnimationListViewModel
    {
        #region ViewModel
        public readonly FrameAnimationListContextMenuViewModel ContextMenuViewModel;
        #endregion

        public readonly BindManager Bind;

        Application.EditorStatusNotifierAppService editorStatus;
        Application.Command.CommandExecutorAppService cmd;
        Application.FrameListAppService list;
        Application.FrameSelectionAppService selection;

        /// <summary>
        /// Carries the full item array, whereas EvItemUpdated carries a single changed item.
        /// </summary>
        public event Action<SpriteEditor.DataTransferObject.FrameAnimationItemInformation[]> EvListUpdated;
        public event Action<SpriteEditor.DataTransferObject.FrameAnimationItemInformation> EvItemUpdated;

        public BindingObject<bool> Enabled = new();

        public FrameAnimationListViewModel(ViewModelArgs args)
        {
            ContextMenuViewModel = new(args);

            Bind = args.BindManager;

            cmd = args.App.Command.Executor;

            editorStatus = args.App.Editor.StatusNotifier;
            editorStatus.EvModeChanged += setEnabled;
            editorStatus.EvHasCurrentCanvasChanged += setEnabled;
            setEnabled();

            list = args.App.Frame.List;
            // The lambdas forward the service's events so views subscribe to this class rather
            // than to the application layer. They are not unsubscribed anywhere here.
            list.EvListUpdated += x => EvListUpdated?.Invoke(x);
            list.EvItemUpdated += x => EvItemUpdated?.Invoke(x);

            selection = args.App.Frame.Selection;
        }

        private void setEnabled()
        {
            Enabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
        }

        public void Focus()
        {
            // Marks frames as the executor's command target; the layer list sets the Layer target
            // the same way in its own Focus.
            cmd.SetTarget(CommandTargetType.Frame);
        }

        public void ShortcutKeyDown(EditorKeyEventArgs e)
        {
            cmd.ExecuteShortcut(e.KeyData);
        }

        public void ExclusiveSelect(int frameHash)
        {
            selection.ExclusiveSelect(frameHash);
        }

        public void SwitchCheck(int frameHash)
        {
            selection.SwitchCheck(frameHash);
        }

        public void ContiguousCheck(int frameHash)
        {
            selection.ContiguousCheck(frameHash);
        }

        /// <summary>
        /// The index is a list position, not a frame hash. CanMove takes the same index so the view
        /// can check a drop before calling this.
        /// </summary>
        public void MoveFrames(int index)
        {
            selection.MoveFrames(index);
        }

        public bool CanMove(int index)
        {
            return selection.CanMove(index);
        }

        public void ShowDialogRenameFrame()
        {
            cmd.Execute(CmdName.RenameFrame, null);
        }
    }
}
