/*
 * Duplicates the selected layers without the clipboard by building layer copy data from the
 * current canvas and pasting it back through the paste helper; a null copy object skips the paste.
 */
using SpriteEditor.Application;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDuplicateLayers : IEditorCommand {
        private PasteAppHelper paste;

        public EditorCommandDuplicateLayers(PasteAppHelper paste) {
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }

            LayerCopyObject copyObj = LayerCopyObjectGenerator.Generate(IntermediateDataGenerator.Generate_ForLayerCopy(args.CurrentCanvas, true));
            if (copyObj != null) {
                paste.PasteLayers(args.CurrentCanvas, copyObj);
            }
        }
    }
}
