/*
 * Disables the marquee on the current canvas through its marquee commands; with no canvas it
 * returns without effect.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandMarqueeDisable : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            canvas.Cmd.Marquee.Disable();
        }
    }
}
