/*
 * Frame-animation commands: speed dialog, linked duplicate, play/pause, new frame and onion-skin
 * toggle. The canvas-editing ones change frames through current.Cmd.Frames, then set the
 * FrameSelector's current and checked frames, and refresh last. Play/pause toggles the PlayFrame
 * editor mode through EditorContext.
 */
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Application.Command
{
    internal class EditorCommandAnimationSpeed : IEditorCommand
    {
        private readonly IModalWindow modal;

        public EditorCommandAnimationSpeed(IModalWindow modal)
        {
            this.modal = modal;
        }

        public void Execute(EditorCommandArgs args)
        {
            modal.ShowAnimationSpeed();
        }
    }

    internal class EditorCommandDuplicateLinkedFrame : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }
            // The call returns the index to make current and the frames to mark checked. Both are
            // applied to the selector before Refresh so the view shows the new selection.
            var (idx, checks) = current.Cmd.Frames.DuplicateLinked();
            current.FrameSelector.SetCurrentFrame(idx);
            current.FrameSelector.SetCheckedFrames(checks);
            current.Refresh();
        }
    }

    internal class EditorCommandFramePlayPause : IEditorCommand
    {
        private readonly EditorContext context;

        public EditorCommandFramePlayPause(EditorContext context)
        {
            this.context = context;
            // Playback holds nothing that needs closing, so a request to end it is always accepted.
            context.EvRequestToDeactivateMode += args => { if (args.Mode == EditorModeType.PlayFrame) args.AcceptRequest(); };
        }

        public void Execute(EditorCommandArgs args)
        {
            // Toggles only between Normal and PlayFrame. From any other mode, such as AddSprite,
            // the command does nothing.
            if(context.Mode == EditorModeType.Normal)
            {
                context.ActivateMode(EditorModeType.PlayFrame);
            }
            else if (context.Mode == EditorModeType.PlayFrame)
            {
                context.DeactivateMode();
            }
        }
    }

    internal class EditorCommandNewFrame : IEditorCommand
    {
        public void Execute(EditorCommandArgs args)
        {
            var current = args.CurrentCanvas;
            if (current == null)
            {
                return;
            }
            // The new frame becomes current and all check marks are cleared, so an earlier
            // multi-frame selection does not carry over.
            var idx = current.Cmd.Frames.CreateFrame();
            current.FrameSelector.SetCurrentFrame(idx);
            current.FrameSelector.ClearCheckedFrames();
            current.Refresh();
        }
    }

    internal class EditorCommandToggleOnionskinVisible : IEditorCommand
    {
        private readonly EditorSettings settings;

        public EditorCommandToggleOnionskinVisible(EditorSettings settings)
        {
            this.settings = settings;
        }

        public void Execute(EditorCommandArgs args)
        {
            // Flips a global setting rather than canvas data, so it also works with no canvas
            // open.
            settings.FrameAnimation.OnionSkinVisible = !settings.FrameAnimation.OnionSkinVisible;
        }
    }
}
