/*
 * Routes a generic delete request to one specific delete command, chosen by the args' target and
 * by which delete commands are available. Each branch runs at most one command, looked up by name
 * in args.Commands with the same args. A target with no available match, or one with no case in
 * the switch, deletes nothing.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandDelete : IEditorCommand {
        private CommandAvailability avail;

        public EditorCommandDelete(CommandAvailability avail) {
            this.avail = avail;
        }

        public void Execute(EditorCommandArgs args) {
            // All five availabilities are read up front, whichever branch the switch then takes.
            bool available_Marquee = avail.Get(CmdName.DeleteMarquee);
            bool available_Layers = avail.Get(CmdName.DeleteLayers);
            bool available_Colors = avail.Get(CmdName.DeleteColors);
            bool available_Frames = avail.Get(CmdName.DeleteFrames);
            bool available_Sprites = avail.Get(CmdName.DeleteSprites);

            switch (args.Target) {
                // On a layer target, a selection wins over whole layers: with marquee unavailable
                // and layers available, DeleteLayers runs.
                case CommandTargetType.Layer:
                    if (available_Marquee) {
                        args.Commands[CmdName.DeleteMarquee].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.DeleteLayers].Execute(args);
                    }
                    break;
                case CommandTargetType.Palette:
                    if (available_Colors) {
                        args.Commands[CmdName.DeleteColors].Execute(args);
                    }
                    break;
                case CommandTargetType.Frame:
                    if (available_Frames) {
                        args.Commands[CmdName.DeleteFrames].Execute(args);
                    }
                    break;
                case CommandTargetType.Sprite:
                    if (available_Sprites) {
                        args.Commands[CmdName.DeleteSprites].Execute(args);
                    }
                    break;
                // With no specific target the order is marquee, then colors, then layers; frames
                // and sprites are never deleted from this branch.
                case CommandTargetType.Neutral:
                    if (available_Marquee) {
                        args.Commands[CmdName.DeleteMarquee].Execute(args);
                    } else if (available_Colors) {
                        args.Commands[CmdName.DeleteColors].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.DeleteLayers].Execute(args);
                    }
                    break;
            }
        }
    }
}
