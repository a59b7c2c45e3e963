using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected frames; a clipboard failure leaves nothing copied and marks the args
    /// failed.
    /// </summary>
    internal class EditorCommandCopyFrames : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandCopyFrames(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }
            
            try {
                clipboard.CopyFrames(args.CurrentCanvas);
            } catch {
                args.Failed = true;
            }
        }
    }
}
