/*
 * Shows the rename-layer dialog through the injected modal window; the command args are never
 * read.
 */
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandRenameLayer : IEditorCommand {
        IModalWindow modal;

        public EditorCommandRenameLayer(IModalWindow modal) {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowRenameLayer();
        }
    }
}
