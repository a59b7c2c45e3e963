/*
 * Shows the about dialog through the injected modal window; the command args are never read.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandAbout : IEditorCommand {
        IModalWindow modal;

        public EditorCommandAbout(IModalWindow modal) {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowAbout();
        }
    }
}
