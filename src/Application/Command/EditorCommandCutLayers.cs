namespace SpriteEditor.Application.Command {
    /// <summary>
    /// Copy runs first while the layers still exist; the delete follows even if the copy failed.
    /// </summary>
    internal class EditorCommandCutLayers : IEditorCommand {
        public EditorCommandCutLayers() {
        }

        public void Execute(EditorCommandArgs args) {
            args.Commands[SpriteEditor.Domain.Command.CmdName.CopyLayers].Execute(args);
            args.Commands[SpriteEditor.Domain.Command.CmdName.DeleteLayers].Execute(args);
        }
    }
}
