using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected layers; a clipboard failure leaves nothing copied and marks the args
    /// failed.
    /// </summary>
    internal class EditorCommandCopyLayers : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandCopyLayers(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }
            
            try {
                clipboard.CopyLayers(args.CurrentCanvas);
            } catch {
                args.Failed = true;
            }
        }
    }
}
