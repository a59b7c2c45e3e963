/*
 * Pastes clipboard frames into the current canvas through the paste helper, and only with a canvas
 * and frames on the clipboard. A clipboard read that throws is swallowed and leaves obj null, so
 * nothing is pasted and no failure is reported.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandPasteFrames : IEditorCommand {
        private ClipboardService clipboard;
        private PasteAppHelper paste;

        public EditorCommandPasteFrames(ClipboardService clipboard, PasteAppHelper paste) {
            this.clipboard = clipboard;
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas != null && clipboard.ContainsFrames) {
                
                FrameCopyObject obj = null;
                try {
                    obj = clipboard.PasteFrames();
                } catch {
                }

                if (obj != null) {
                    paste.PasteFrames(args.CurrentCanvas, obj);
                }
            }
        }
    }
}
