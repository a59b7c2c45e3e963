/*
 * Routes a duplicate request to the duplicate command for the args' target, but only when that
 * command is available. There is no marquee variant, so a layer target only ever duplicates whole
 * layers.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDuplicate : IEditorCommand {
        private CommandAvailability avail;

        public EditorCommandDuplicate(CommandAvailability avail) {
            this.avail = avail;
        }

        public void Execute(EditorCommandArgs args) {
            // All four availabilities are read before the switch, whichever branch is taken.
            bool available_Layers = avail.Get(CmdName.DuplicateLayers);
            bool available_Colors = avail.Get(CmdName.DuplicateColors);
            bool available_Frames = avail.Get(CmdName.DuplicateFrames);
            bool available_Sprites = avail.Get(CmdName.DuplicateSprites);

            // Targets with no case below fall through without running anything.
            switch (args.Target) {
                case CommandTargetType.Layer:
                    if (available_Layers) {
                        args.Commands[CmdName.DuplicateLayers].Execute(args);
                    }
                    break;
                case CommandTargetType.Palette:
                    if (available_Colors) {
                        args.Commands[CmdName.DuplicateColors].Execute(args);
                    }
                    break;
                case CommandTargetType.Frame:
                    if (available_Frames) {
                        args.Commands[CmdName.DuplicateFrames].Execute(args);
                    }
                    break;
                case CommandTargetType.Sprite:
                    if (available_Sprites) {
                        args.Commands[CmdName.DuplicateSprites].Execute(args);
                    }
                    break;
                // With no specific target, colors win over layers: when both are available only
                // DuplicateColors runs, and frames and sprites are never duplicated here.
                case CommandTargetType.Neutral:
                    if (available_Colors) {
                        args.Commands[CmdName.DuplicateColors].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.DuplicateLayers].Execute(args);
                    }
                    break;
            }
        }
    }
}
