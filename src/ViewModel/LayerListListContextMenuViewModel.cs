/*
 * Maps each layer-list context-menu item to one named command on the command executor, always with
 * a null argument.
 */
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// レイヤーのコンテキストメニュー。
    /// </summary>
    internal class LayerListListContextMenuViewModel
    {
        public readonly BindManager Bind;

        Application.Command.CommandExecutorAppService cmd;

        public LayerListListContextMenuViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            cmd = args.App.Command.Executor;
        }

        public void DeleteLayers()
        {
            // Runs the same DeleteLayers command as the menu bar's delete entry.
            cmd.Execute(CmdName.DeleteLayers, null);
        }

        public void MergeDown()
        {
            // Runs the same LayerMergeDown command as LayerListMenuViewModel.MergeDown, so both
            // entries behave alike.
            cmd.Execute(CmdName.LayerMergeDown, null);
        }

        public void DuplicateLayers()
        {
            cmd.Execute(CmdName.DuplicateLayers, null);
        }

        public void CutLayers()
        {
            cmd.Execute(CmdName.CutLayers, null);
        }

        public void CopyLayers()
        {
            cmd.Execute(CmdName.CopyLayers, null);
        }

        public void PasteLayers()
        {
            cmd.Execute(CmdName.PasteLayers, null);
        }

        public void ShowDialogRenameLayer()
        {
            // Only runs the RenameLayer command, which
            // LayerListListViewModel.ShowDialogRenameLayer also runs.
            cmd.Execute(CmdName.RenameLayer, null);
        }
    }
}
