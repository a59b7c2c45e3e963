namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copy runs first while the sprites still exist; nothing is deleted when the copy failed.
    /// </summary>
    internal class EditorCommandCutSprites : IEditorCommand {
        public EditorCommandCutSprites() {
        }

        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopySprites].Execute(args);
            if (args.Failed) return;
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteSprites].Execute(args);
        }
    }
}
