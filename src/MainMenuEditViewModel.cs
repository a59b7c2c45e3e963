using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuEditViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public BindManager Bind;

        private CommandExecutorAppService cmd = null!;

        public MainMenuEditViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
        }

        public void Undo() => this.cmd.Execute(CmdName.Undo, null);

        public void Redo() => this.cmd.Execute(CmdName.Redo, null);

        public void Cut() => this.cmd.Execute(CmdName.Cut, null);

        public void Copy() => this.cmd.Execute(CmdName.Copy, null);

        public void Paste() => this.cmd.Execute(CmdName.Paste, null);

        /// <summary>
        /// Runs the PasteLayers command, which differs from a plain Paste.
        /// </summary>
        public void PasteNewLayer() => this.cmd.Execute(CmdName.PasteLayers, null);

        public void Delete() => this.cmd.Execute(CmdName.Delete, null);
    }
}
