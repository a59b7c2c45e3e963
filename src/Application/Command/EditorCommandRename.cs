/*
 * Routes rename to the layer or the frame rename command by target and availability. Palette,
 * sprite and any other targets do nothing, since the switch has no case for them.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandRename : IEditorCommand {
        private CommandAvailability avail;

        public EditorCommandRename(CommandAvailability avail) {
            this.avail = avail;
        }

        public void Execute(EditorCommandArgs args) {
            bool available_Layer = avail.Get(CmdName.RenameLayer);
            bool available_Frame = avail.Get(CmdName.RenameFrame);

            switch (args.Target) {
                case CommandTargetType.Layer:
                    if (available_Layer) {
                        args.Commands[CmdName.RenameLayer].Execute(args);
                    }
                    break;
                case CommandTargetType.Frame:
                    if (available_Frame) {
                        args.Commands[CmdName.RenameFrame].Execute(args);
                    }
                    break;
                // With no specific target, layers win: when both are available only RenameLayer
                // runs.
                case CommandTargetType.Neutral:
                    if (available_Layer) {
                        args.Commands[CmdName.RenameLayer].Execute(args);
                    } else if (available_Frame) {
                        args.Commands[CmdName.RenameFrame].Execute(args);
                    }
                    break;
            }
        }
    }
}
