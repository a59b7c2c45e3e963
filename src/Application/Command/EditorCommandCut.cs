/*
 * Routes a generic cut request to one specific cut command, chosen by the args' target and by
 * which cut commands are available. Each branch runs at most one command, looked up by name in
 * args.Commands and given the same args. A target with no available match, or one with no case in
 * the switch, cuts nothing.
 */
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandCut : IEditorCommand {
        private CommandAvailability avail;

        public EditorCommandCut(CommandAvailability avail) {
            this.avail = avail;
        }

        public void Execute(EditorCommandArgs args) {
            // All five availabilities are read before the switch, even those the chosen branch
            // never uses.
            bool available_Marquee = avail.Get(CmdName.CutMarquee);
            bool available_Layers = avail.Get(CmdName.CutLayers);
            bool available_Colors = avail.Get(CmdName.CutColors);
            bool available_Frames = avail.Get(CmdName.CutFrames);
            bool available_Sprites = avail.Get(CmdName.CutSprites);

            switch (args.Target) {
                // On a layer target, a selection wins over whole layers: with marquee unavailable
                // and layers available, CutLayers runs.
                case CommandTargetType.Layer:
                    if (available_Marquee) {
                        args.Commands[CmdName.CutMarquee].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.CutLayers].Execute(args);
                    }
                    break;
                case CommandTargetType.Palette:
                    if (available_Colors) {
                        args.Commands[CmdName.CutColors].Execute(args);
                    }
                    break;
                case CommandTargetType.Frame:
                    if (available_Frames) {
                        args.Commands[CmdName.CutFrames].Execute(args);
                    }
                    break;
                case CommandTargetType.Sprite:
                    if (available_Sprites) {
                        args.Commands[CmdName.CutSprites].Execute(args);
                    }
                    break;
                // With no specific target the order is marquee, then colors, then layers; frames
                // and sprites are never cut from this branch.
                case CommandTargetType.Neutral:
                    if (available_Marquee) {
                        args.Commands[CmdName.CutMarquee].Execute(args);
                    } else if (available_Colors) {
                        args.Commands[CmdName.CutColors].Execute(args);
                    } else if (available_Layers) {
                        args.Commands[CmdName.CutLayers].Execute(args);
                    }
                    break;
            }
        }
    }
}
