/*
 * Maps each item of the frame-list context menu to one named command, run through the command
 * executor with a null argument. The menu holds no state besides the bind manager and the
 * executor.
 */
using SpriteEditor.Domain.Command;
using Application =  SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
    /// <summary>
    /// フレームアニメーションのコンテキストメニュー。
    /// </summary>
    internal class FrameAnimationListContextMenuViewModel
    {
        public readonly BindManager Bind;

        Application.Command.CommandExecutorAppService cmd;

        public FrameAnimationListContextMenuViewModel(ViewModelArgs args)
        {
            Bind = args.BindManager;

            cmd = args.App.Command.Executor;
        }

        public void DuplicateFrames()
        {
            cmd.Execute(CmdName.DuplicateFrames, null);
        }

        public void DuplicateLinked()
        {
            cmd.Execute(CmdName.DuplicateLinkedFrame, null);
        }

        public void CutFrames()
        {
            cmd.Execute(CmdName.CutFrames, null);
        }

        public void CopyFrames()
        {
            cmd.Execute(CmdName.CopyFrames, null);
        }

        public void PasteFrames()
        {
            cmd.Execute(CmdName.PasteFrames, null);
        }

        public void DeleteFrames()
        {
            cmd.Execute(CmdName.DeleteFrames, null);
        }

        /// <summary>
        /// Like the other items, this only runs a command: RenameFrame, the same one
        /// FrameAnimationListViewModel.ShowDialogRenameFrame runs.
        /// </summary>
        public void ShowDialogRenameFrame()
        {
            cmd.Execute(CmdName.RenameFrame, null);
        }
    }
}
