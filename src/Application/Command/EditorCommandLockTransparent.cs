/*
 * Toggles the transparency lock of the current layer by reading its present lock state and writing
 * the negated value through the layer commands.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandLockTransparent : IEditorCommand {
        public void Execute(EditorCommandArgs args)
        {
            ICanvas canvas = args.CurrentCanvas;
            if (canvas == null) {
                return;
            }
            // A missing current root leaves no current layer, so the command stops.
            if (canvas.LayerSelector.CurrentRoot == null) {
                return;
            }
            int currentLayer = canvas.LayerSelector.CurrentRoot.CurrentLayer;
            canvas.Cmd.Layers.SetLayerInfoIsTransparentLocked(currentLayer, !canvas.Layers.GetLayerInfoPaperIsTransparentLocked(currentLayer));
        }
    }
}
