/*
 * Runs the marquee delete on the current canvas and refreshes it; with no current canvas it
 * returns at once.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandDeleteMarquee : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Marquee.Delete();
            canvas.Refresh();
        }
    }
}
