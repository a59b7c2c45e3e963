/*
 * Shows the rename-frame dialog through the injected modal window; the command args are never
 * read.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandRenameFrame : IEditorCommand {
        IModalWindow modal;

        public EditorCommandRenameFrame(IModalWindow modal) {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowRenameFrame();
        }
    }
}
