namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copy runs first while the frames still exist; nothing is deleted when the copy failed.
    /// </summary>
    internal class EditorCommandCutFrames : IEditorCommand {
        public EditorCommandCutFrames() {
        }

        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopyFrames].Execute(args);
            if (args.Failed) return;
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteFrames].Execute(args);
        }
    }
}
