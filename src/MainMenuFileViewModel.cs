using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuFileViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public BindManager Bind;

        private CommandExecutorAppService cmd = null!;
        private CanvasOpenAppService canvasOpen = null!;

        public MainMenuFileViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
            this.canvasOpen = args.App.Canvas.Open;
        }

        public void New() => this.cmd.Execute(CmdName.CanvasNew, null);

        public void NewFromClipboard() => this.cmd.Execute(CmdName.CanvasNewFromClipboard, null);

        public void Open() => this.cmd.Execute(CmdName.CanvasOpen, null);

        /// <summary>
        /// Opens a given recent path straight through the open service, because the named
        /// CanvasOpen command takes no path.
        /// </summary>
        public void OpenRecent(string filePath) => this.canvasOpen.Open(new FilePath(filePath));

        public void Save() => this.cmd.Execute(CmdName.CanvasSave, null);

        public void SaveAs() => this.cmd.Execute(CmdName.CanvasSaveAs, null);

        public void ExportAsPng() => this.cmd.Execute(CmdName.ExportImage, null);

        public void ExportFrames() => this.cmd.Execute(CmdName.ExportImageSequence, null);

        public void Quit() => this.cmd.Execute(CmdName.Quit, null);
    }
}
