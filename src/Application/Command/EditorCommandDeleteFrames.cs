/*
 * Deletes the selected frames only when the canvas's frame selector allows it; with no canvas or
 * no permission, nothing happens.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandDeleteFrames : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            
            if (canvas.FrameSelector.CanDelete()) {
                canvas.Cmd.Frames.Delete();
            }
        }
    }
}
