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
    internal class MainMenuSelectViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public readonly BindManager Bind;

        private CommandExecutorAppService cmd = null!;

        public MainMenuSelectViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
        }

        public void FlipHorizontal() => this.cmd.Execute(CmdName.MarqueeFlipH, null);

        public void FlipVertical() => this.cmd.Execute(CmdName.MarqueeFlipV, null);

        public void Rotate90() => this.cmd.Execute(CmdName.MarqueeRotate90, null);

        public void Rotate180() => this.cmd.Execute(CmdName.MarqueeRotate180, null);

        public void Rotate270() => this.cmd.Execute(CmdName.MarqueeRotate270, null);

        /// <summary>
        /// Opens the scale, rotate and flip dialog for the selection.
        /// </summary>
        public void ShowSubWindowTransform() => this.cmd.Execute(CmdName.MarqueeTransform, null);

        public void SelectAll() => this.cmd.Execute(CmdName.MarqueeSelectAll, null);

        public void DisableMarquee() => this.cmd.Execute(CmdName.MarqueeDisable, null);

        public void InverseMarquee() => this.cmd.Execute(CmdName.MarqueeInverse, null);

        public void ShiftColorIndex() => this.cmd.Execute(CmdName.MarqueeShiftColor, null);
    }
}
