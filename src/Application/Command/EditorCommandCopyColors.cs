using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected palette colors; a clipboard failure leaves nothing copied and marks
    /// the args failed.
    /// </summary>
    internal class EditorCommandCopyColors : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandCopyColors(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }
        
        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }
            
            try {
                clipboard.CopyColors(args.CurrentCanvas);
            } catch {
                args.Failed = true;
            }
        }
    }
}
