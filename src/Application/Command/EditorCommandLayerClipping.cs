/*
 * Toggles the clipping flag of the current layer: it reads the flag from the canvas layers, writes
 * its negation through the layer commands, then refreshes.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandLayerClipping : IEditorCommand {
        public void Execute(EditorCommandArgs args)
        {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            // Without a current root there is no current layer to toggle.
            if (canvas.LayerSelector.CurrentRoot == null) {
                return;
            }
            int currentLayer = canvas.LayerSelector.CurrentRoot.CurrentLayer;
            canvas.Cmd.Layers.SetLayerInfoIsClipping(currentLayer, !canvas.Layers.GetLayerInfoIsClipping(currentLayer));
                
            canvas.Refresh();
        }
    }
}
