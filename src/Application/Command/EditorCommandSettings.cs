using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command
{
    /// <summary>
    /// Opens the editor settings at the page given as parameter; a shortcut, which has no
    /// parameter, opens the General page.
    /// </summary>
    internal class EditorCommandEditorSettings : IEditorCommand
    {
        private readonly IModalWindow modal;

        public EditorCommandEditorSettings(IModalWindow modal)
        {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            var page = args.Parameter is EditorSettingsPageType p ? p : EditorSettingsPageType.General;
            modal.ShowEditorSettings(page);
        }
    }

    /// <summary>
    /// Opens the layout settings with the panel given as parameter highlighted; without one the
    /// canvas panel is highlighted.
    /// </summary>
    internal class EditorCommandLayoutSettings : IEditorCommand
    {
        private readonly ISubWindow subWindow;

        public EditorCommandLayoutSettings(ISubWindow subWindow)
        {
            this.subWindow = subWindow;
        }

        public void Execute(EditorCommandArgs args)
        {
            var panel = args.Parameter is EditorPanelType p ? p : EditorPanelType.CanvasEdit;
            subWindow.ShowLayoutSettings(panel);
        }
    }
}
