/*
 * Flips the marquee horizontally (first flag true, second false) and refreshes the canvas; with no
 * canvas nothing happens.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeFlipH : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Marquee.Flip(true, false);
            canvas.Refresh();
        }
    }
}
