/*
 * Deletes the selected palette colors of the current canvas and refreshes it; with no canvas it
 * does nothing.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandDeleteColors : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Palette.DeleteMarquee();
            canvas.Refresh();
        }
    }
}
