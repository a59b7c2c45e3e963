/*
 * Merges the current layer down and refreshes, but only when the layer commands report a merge is
 * possible; otherwise, or with no canvas, nothing changes.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandLayerMergeDown : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            if (canvas.Cmd.Layers.CanMergeDown()) {
                canvas.Cmd.Layers.MergeDown();
                canvas.Refresh();
            }
        }
    }
}
