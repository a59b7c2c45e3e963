/*
 * Duplicates the selected frames without the clipboard: it builds frame copy data from the current
 * canvas and pastes it straight back through the paste helper.
 */
using SpriteEditor.Application;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDuplicateFrames : IEditorCommand {
        private PasteAppHelper paste;

        public EditorCommandDuplicateFrames(PasteAppHelper paste) {
            this.paste = paste;
        }

        public void Execute(EditorCommandArgs args) {
            if (args.CurrentCanvas == null) {
                return;
            }

            // The intermediate data is disposed when the block ends, after the copy object is
            // built and pasted; a null copy object pastes nothing.
            using (IntermediateData data = IntermediateDataGenerator.Generate_ForFrameCopy(args.CurrentCanvas)) {
                FrameCopyObject copyObj = FrameCopyObjectGenerator.Generate(data);
                if (copyObj != null) {
                    paste.PasteFrames(args.CurrentCanvas, copyObj);
                }
            }
        }
    }
}
