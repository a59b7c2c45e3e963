/*
 * Pastes clipboard colors into the current canvas through the paste helper, and only with a canvas
 * and colors on the clipboard. A clipboard read that throws is swallowed and leaves obj null, so
 * nothing is pasted and no failure is reported.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandPasteColors : IEditorCommand {
        private ClipboardService clipboard;
        private PasteAppHelper paste;

        public EditorCommandPasteColors(ClipboardService clipboard, PasteAppHelper paste) {
            this.clipboard = clipboard;
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas != null && clipboard.ContainsColors) {
                
                PaletteCopyObject obj = null;
                try {
                    obj = clipboard.PasteColors();
                } catch {
                }

                if (obj != null) {
                    paste.PasteColors(args.CurrentCanvas, obj);
                }
            }
        }
    }
}
