/*
 * Backs the list of layers in the same shape as the frame list. An Enabled binding follows the
 * editor mode and current canvas, and list and item updates from the layer list service are
 * re-raised as this class's events. Selection and reordering go to the layer selection service,
 * visibility and folder open state go to the layer operation service, and shortcuts and rename go
 * to the command executor. Focus sets the executor's target to layers.
 */
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;
using System;
using System.Collections.Generic;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// レイヤー一覧画像。
    /// </summary>
    internal class LayerListListViewModel
    {
        #region ViewModel
        public readonly LayerListListContextMenuViewModel ContextMenuViewModel;
        #endregion

        public readonly BindManager Bind;

        Application.Command.CommandExecutorAppService cmd;
        Application.EditorStatusNotifierAppService editorStatus;
        Application.LayerListAppService list;
        Application.LayerSelectionAppService selection;
        Application.LayerOperationAppService operation;

        public event Action<SpriteEditor.DataTransferObject.LayerListItemInformation[]> EvListUpdated;
        public event Action<SpriteEditor.DataTransferObject.LayerListItemInformation> EvItemUpdated;

        public readonly BindingObject<bool> Enabled = new();

        public LayerListListViewModel(ViewModelArgs args)
        {
            ContextMenuViewModel = new(args);

            Bind = args.BindManager;

            cmd = args.App.Command.Executor;

            editorStatus = args.App.Editor.StatusNotifier;
            editorStatus.EvModeChanged += setEnabled;
            editorStatus.EvHasCurrentCanvasChanged += setEnabled;
            // Called once here so Enabled has a value before the first mode or canvas event.
            setEnabled();

            list = args.App.Layer.List;
            // The forwarding lambdas let the view subscribe to this class rather than to the layer
            // list service.
            list.EvListUpdated += x => EvListUpdated?.Invoke(x);
            list.EvItemUpdated += x => EvItemUpdated?.Invoke(x);

            selection = args.App.Layer.Selection;
            operation = args.App.Layer.Operation;
        }

        private void setEnabled()
        {
            Enabled.SetValue(editorStatus.IsModeNormal && editorStatus.HasCurrentCanvas);
        }

        public void Focus()
        {
            cmd.SetTarget(CommandTargetType.Layer);
        }

        public void ShortcutKeyDown(EditorKeyEventArgs e)
        {
            cmd.ExecuteShortcut(e.KeyData);
        }

        public void ExclusiveSelect(int hash)
        {
            selection.ExclusiveSelect(hash);
        }

        public void SwitchCheck(int hash)
        {
            selection.SwitchCheck(hash);
        }

        public void ContiguousCheck(int hash)
        {
            selection.ContiguousCheck(hash);
        }

        /// <summary>
        /// Unlike frame moves, a layer move takes a LayerListMoveToPosition along with the index.
        /// CanMove takes the same pair so a drop can be checked first.
        /// </summary>
        public void MoveLayers(int index, LayerListMoveToPosition pos)
        {
            selection.MoveLayers(index, pos);
        }

        public bool CanMove(int index, LayerListMoveToPosition pos)
        {
            return selection.CanMove(index, pos);
        }

        public void SwitchLayerVisible(int hash)
        {
            // Single items are addressed by hash here, while moves use list indexes.
            operation.SwitchLayerVisible(hash);
        }

        public void SwitchLayerFolderIsOpen(int hash)
        {
            operation.SwitchLayerFolderIsOpen(hash);
        }

        public void ShowDialogRenameLayer()
        {
            cmd.Execute(CmdName.RenameLayer, null);
        }
    }
}
