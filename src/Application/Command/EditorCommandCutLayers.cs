namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copy runs first while the layers still exist; nothing is deleted when the copy failed.
    /// </summary>
    internal class EditorCommandCutLayers : IEditorCommand {
        public EditorCommandCutLayers() {
        }

        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopyLayers].Execute(args);
            if (args.Failed) return;
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteLayers].Execute(args);
        }
    }
}
