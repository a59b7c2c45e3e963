/*
 * Runs the layer list menu bar's actions (new layer, new folder, delete and merge down) as named
 * commands on the command executor, each with no argument.
 */
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// マルチの上のメニューバー。
    /// </summary>
    internal class LayerListMenuViewModel
    {
        public readonly BindManager Bind;

        Application.Command.CommandExecutorAppService cmd;

        public LayerListMenuViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            cmd = args.App.Command.Executor;
        }

        public void CreateNewLayer()
        {
            cmd.Execute(CmdName.NewLayer, null);
        }

        public void CreateNewFolder()
        {
            cmd.Execute(CmdName.NewFolder, null);
        }

        public void DeleteLayers()
        {
            // Delete and merge down run the same commands as the layer context menu.
            cmd.Execute(CmdName.DeleteLayers, null);
        }

        public void MergeDown()
        {
            cmd.Execute(CmdName.LayerMergeDown, null);
        }
    }
}
