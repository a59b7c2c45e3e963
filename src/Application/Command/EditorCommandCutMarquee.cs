namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copy runs first while the selected pixels still exist; nothing is deleted when the copy
    /// failed.
    /// </summary>
    internal class EditorCommandCutMarquee : IEditorCommand {
        public EditorCommandCutMarquee() {
        }

        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopyMarquee].Execute(args);
            if (args.Failed) return;
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteMarquee].Execute(args);
        }
    }
}
