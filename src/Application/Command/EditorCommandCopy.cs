/*
 * Routes a generic copy request to one specific copy command, chosen by the args' target and by
 * which copy commands are currently available. Each branch runs at most one command, looked up by
 * name in args.Commands and handed the same args. A target with no available match, or one with no
 * case in the switch, copies nothing.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandCopy : IEditorCommand {
        private CommandAvailability avail;

        public EditorCommandCopy(CommandAvailability avail) {
            this.avail = avail;
        }

        public void Execute(EditorCommandArgs args) {
            // All five availabilities are read up front, including those the chosen branch
            // ignores.
            bool available_Marquee = avail.Get(CmdName.CopyMarquee);
            bool available_Layers = avail.Get(CmdName.CopyLayers);
            bool available_Colors = avail.Get(CmdName.CopyColors);
            bool available_Frames = avail.Get(CmdName.CopyFrames);
            bool available_Sprites = avail.Get(CmdName.CopySprites);

            switch (args.Target) {
                // On a layer target, a selection wins over whole layers: with marquee unavailable
                // and layers available, CopyLayers runs.
                case CommandTargetType.Layer:
                    if (available_Marquee) {
                        args.Commands[CmdName.CopyMarquee].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.CopyLayers].Execute(args);
                    }
                    break;
                case CommandTargetType.Palette:
                    if (available_Colors) {
                        args.Commands[CmdName.CopyColors].Execute(args);
                    }
                    break;
                case CommandTargetType.Frame:
                    if (available_Frames) {
                        args.Commands[CmdName.CopyFrames].Execute(args);
                    }
                    break;
                case CommandTargetType.Sprite:
                    if (available_Sprites) {
                        args.Commands[CmdName.CopySprites].Execute(args);
                    }
                    break;
                // With no specific target the order is marquee, then colors, then layers; frames
                // and sprites are never copied from this branch.
                case CommandTargetType.Neutral:
                    if (available_Marquee) {
                        args.Commands[CmdName.CopyMarquee].Execute(args);
                    } else if (available_Colors) {
                        args.Commands[CmdName.CopyColors].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.CopyLayers].Execute(args);
                    }
                    break;
            }
        }
    }
}
