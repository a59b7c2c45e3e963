using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuViewViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public readonly BindManager Bind;

        private CommandExecutorAppService cmd = null!;

        public MainMenuViewViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
        }

        public void FlipH() => this.cmd.Execute(CmdName.ViewFlipH, null);

        public void FlipV() => this.cmd.Execute(CmdName.ViewFlipV, null);

        public void GridVisible() => this.cmd.Execute(CmdName.GridVisible, null);

        /// <summary>
        /// Runs the GridSnap command despite the method name.
        /// </summary>
        public void GripSnap() => this.cmd.Execute(CmdName.GridSnap, null);
    }
}
