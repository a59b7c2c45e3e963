/*
 * Creates a paper layer, makes its returned id the current layer of the current root, clears the
 * checked layers and refreshes the canvas.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandNewLayer : IEditorCommand {
        public void Execute(EditorCommandArgs args) {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            // Without a current root the new layer could not be made current, so nothing is
            // created.
            if (canvas.LayerSelector.CurrentRoot == null) {
                return;
            }
            int id = canvas.Cmd.Layers.CreateNewPaperLayer();
            canvas.LayerSelector.CurrentRoot.SetCurrentLayer(id);
            canvas.LayerSelector.CurrentRoot.ClearCheckedLayers();
            canvas.Refresh();
        }
    }
}
