using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copies the selected frames; a clipboard failure is swallowed and leaves nothing copied.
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
            }
        }
    }
}
