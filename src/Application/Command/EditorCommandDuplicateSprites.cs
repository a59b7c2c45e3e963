/*
 * Duplicates the selected sprites without the clipboard by building sprite copy data from the
 * current canvas and pasting it back through the paste helper; a null copy object skips the paste.
 */
using SpriteEditor.Application;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDuplicateSprites : IEditorCommand {
        private PasteAppHelper paste;

        public EditorCommandDuplicateSprites(PasteAppHelper paste) {
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }

            SpriteCopyObject copyObj = SpriteCopyObjectGenerator.Generate(IntermediateDataGenerator.Generate_ForSpriteCopy(args.CurrentCanvas));
            if (copyObj != null) {
                paste.PasteSprites(args.CurrentCanvas, copyObj);
            }
        }
    }
}
