using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected sprites; a clipboard failure leaves nothing copied and marks the args
    /// failed.
    /// </summary>
    internal class EditorCommandCopySprites : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandCopySprites(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }
            
            try {
                clipboard.CopySprites(args.CurrentCanvas);
            } catch {
                args.Failed = true;
            }
        }
    }
}
