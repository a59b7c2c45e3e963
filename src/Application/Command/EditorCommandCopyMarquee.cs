using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected pixels; a clipboard failure leaves nothing copied and marks the args
    /// failed.
    /// </summary>
    internal class EditorCommandCopyMarquee : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandCopyMarquee(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }
            
            try {
                clipboard.CopyMarquee(args.CurrentCanvas);
            } catch {
                args.Failed = true;
            }
        }
    }
}
