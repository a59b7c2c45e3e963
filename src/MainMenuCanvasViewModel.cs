using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuCanvasViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public BindManager Bind;

        private CommandExecutorAppService cmd = null!;

        public MainMenuCanvasViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
        }

        /// <summary>
        /// Goes through the command executor, so it behaves the same as the matching shortcut.
        /// </summary>
        public void ShowSubWindowCanvasSize() => this.cmd.Execute(CmdName.ResizeCanvas, null);

        public void ShowSubWindowGridSize() => this.cmd.Execute(CmdName.ResizeGrid, null);

        public void EnableFrameAnimation() => this.cmd.Execute(CmdName.EnableFrameAnimation, null);

        public void EnableSpriteAnimation() => this.cmd.Execute(CmdName.EnableSpriteAnimation, null);

        public void DisableAnimation() => this.cmd.Execute(CmdName.DisableAnimation, null);
    }
}
