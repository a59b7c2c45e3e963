/*
 * Dispatches paste by clipboard content, checked in a fixed order: image or layers go to
 * PasteMarquee, then colors, frames and sprites. Only the first match runs, so a clipboard holding
 * both colors and frames pastes only the colors.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandPaste : IEditorCommand {
        private ClipboardService clipboard;

        public EditorCommandPaste(ClipboardService clipboard) {
            this.clipboard = clipboard;
        }

        public void Execute(EditorCommandArgs args) {
            if (clipboard.ContainsImage || clipboard.ContainsLayers) {
                args.Commands[CmdName.PasteMarquee].Execute(args);
            } else if (clipboard.ContainsColors) {
                args.Commands[CmdName.PasteColors].Execute(args);
            } else if (clipboard.ContainsFrames) {
                args.Commands[CmdName.PasteFrames].Execute(args);
            } else if (clipboard.ContainsSprites) {
                args.Commands[CmdName.PasteSprites].Execute(args);
            }
        }
    }
}
