/*
 * Pastes clipboard sprites into the current canvas through the paste helper, and only with a
 * canvas and sprites on the clipboard. A clipboard read that throws is swallowed and leaves obj
 * null, so nothing is pasted and no failure is reported.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandPasteSprites : IEditorCommand {
        private ClipboardService clipboard;
        private PasteAppHelper paste;

        public EditorCommandPasteSprites(ClipboardService clipboard, PasteAppHelper paste) {
            this.clipboard = clipboard;
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas != null && clipboard.ContainsSprites) {
                
                SpriteCopyObject obj = null;
                try {
                    obj = clipboard.PasteSprites();
                } catch {
                }

                if (obj != null) {
                    paste.PasteSprites(args.CurrentCanvas, obj);
                }
            }
        }
    }
}
