using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
    /// <summary>
    /// [M] Associate with GUI in MainWindow.
    /// </summary>
    internal class MainMenuOptionsViewModel
    {
        /// <summary>
        /// [C] View controls will be bound to this object.
        /// [M] Child ViewModels refer to this object.
        /// [Domain] Overwrite this object to change value to be bound.
        /// </summary>
        public readonly BindManager Bind;

        private CommandExecutorAppService cmd = null!;
        private LayoutAppService layout = null!;

        public MainMenuOptionsViewModel(ViewModelArgs args)
        {
            this.Bind = args.BindManager;

            this.cmd = args.App.Command.Executor;
            this.layout = args.App.Editor.Layout;
        }

        /// <summary>
        /// The argument picks the page or panel the settings window opens on.
        /// </summary>
        public void ShowSubWindowEditorSettings() => this.cmd.Execute(SpriteEditor.Domain.Command.CmdName.EditorSettings, EditorSettingsPageType.General);

        public void ShowSubWindowLayoutSettings() => this.cmd.Execute(SpriteEditor.Domain.Command.CmdName.LayoutSettings, EditorPanelType.CanvasEdit);

        /// <summary>
        /// Switches preview visibility directly on the layout service, without a named command.
        /// </summary>
        public void TogglePreviewVisible() => this.layout.TogglePreviewVisible();
    }
}
