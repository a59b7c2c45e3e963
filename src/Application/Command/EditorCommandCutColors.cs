/*
 * Copies the selected colors first and deletes them only when the copy left args.Failed unset, so
 * a failed copy removes nothing.
 */
namespace SpriteEditor.Application.Command {
    internal class EditorCommandCutColors : IEditorCommand {
        public EditorCommandCutColors() {
        }
        
        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopyColors].Execute(args);
            if (args.Failed) return;
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteColors].Execute(args);
        }
    }
}
