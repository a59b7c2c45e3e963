using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuHelpViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public readonly BindManager Bind;

        private CommandExecutorAppService cmd = null!;

        public MainMenuHelpViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
        }

        public void OpenManual() => this.cmd.Execute(SpriteEditor.Domain.Command.CmdName.OpenManual, null);

        public void ShowSubWindowAbout() => this.cmd.Execute(SpriteEditor.Domain.Command.CmdName.About, null);
    }
}
