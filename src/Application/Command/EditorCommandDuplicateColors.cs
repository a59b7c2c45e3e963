/*
 * Duplicates the selected colors without the clipboard: it builds palette copy data from the
 * current canvas and pastes it straight back through the paste helper.
 */
using SpriteEditor.Application;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDuplicateColors : IEditorCommand {
        private PasteAppHelper paste;

        public EditorCommandDuplicateColors(PasteAppHelper paste) {
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }

            // The intermediate data is disposed when the block ends, after the copy object is
            // built and pasted; a null copy object pastes nothing.
            using (IntermediateData data = IntermediateDataGenerator.Generate_ForPaletteCopy(args.CurrentCanvas)) {
                PaletteCopyObject copyObj = PaletteCopyObjectGenerator.Generate(data);
                if (copyObj != null) {
                    paste.PasteColors(args.CurrentCanvas, copyObj);
                }
            }
        }
    }
}
