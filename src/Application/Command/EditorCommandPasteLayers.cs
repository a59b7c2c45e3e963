/*
 * Pastes clipboard layers or an image into the current canvas, either as a marquee or as new
 * layers. Clipboard layers are read in preference to an image, and a read that throws is
 * swallowed, leaving nothing to paste.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandPasteLayers : IEditorCommand {
        private ClipboardService clipboard;
        private PasteAppHelper paste;
        /// <summary>
        /// Fixed at construction; when false, content is always pasted as layers.
        /// </summary>
        private bool canPasteMarquee;

        public EditorCommandPasteLayers(ClipboardService clipboard, PasteAppHelper paste, bool canPasteMarquee) {
            this.clipboard = clipboard;
            this.paste = paste;
            this.canPasteMarquee = canPasteMarquee;
        }

        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas != null) {

                LayerCopyObject obj = null;
                try {
                    if (clipboard.ContainsLayers) {
                        obj = clipboard.PasteLayers();
                    } else if (clipboard.ContainsImage) {
                        obj = clipboard.PasteImages();
                    }

                } catch {
                }

                if (obj != null) {
                    // Marquee paste needs both the construction flag and the object's own check
                    // against this canvas; failing either falls back to a layer paste.
                    if (canPasteMarquee && obj.CanPasteAsMarquee(canvas)) {
                        paste.PasteMarquee(canvas, obj);
                    } else {
                        paste.PasteLayers(canvas, obj);
                    }
                }
            }
        }
    }
}
