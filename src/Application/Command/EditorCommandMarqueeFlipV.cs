/*
 * Flips the marquee vertically (first flag false, second true) and refreshes the canvas; with no
 * canvas nothing happens.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeFlipV : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Marquee.Flip(false, true);
            canvas.Refresh();
        }
    }
}
