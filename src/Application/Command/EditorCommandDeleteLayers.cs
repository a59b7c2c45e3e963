/*
 * Deletes the selected layers and refreshes, returning early with no canvas or when the layer
 * commands refuse deletion, so no refresh follows.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandDeleteLayers : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }

            if (!canvas.Cmd.Layers.CanDelete()) {
                return;
            }

            canvas.Cmd.Layers.Delete();
            canvas.Refresh();
        }
    }
}
