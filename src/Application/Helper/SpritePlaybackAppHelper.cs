using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Application.Helper
{
    /// <summary>
    /// Plays the sprites of the main canvas on the canvas itself, as the PlaySpriteOnCanvas mode.
    /// Playing starts only from normal mode, and stops when the canvas changes or loses its last
    /// sprite.
    /// </summary>
    internal class SpritePlaybackAppHelper
    {
        private EditorContext context;
        private ReadOnlyCanvasSlot slot;

        public bool IsPlaying => context.Mode == EditorModeType.PlaySpriteOnCanvas;

        /// <summary>
        /// Raised on every mode change; IsPlaying may or may not have changed.
        /// </summary>
        public event Action? EvIsPlayingChanged;

        public SpritePlaybackAppHelper(EditorSettings settings, EditorContext context, CanvasRegistry registry)
        {
            this.context = context;
            context.EvModeChanged += () => EvIsPlayingChanged?.Invoke();
            context.EvRequestToDeactivateMode += onRequestToDeactivateMode;

            slot = registry.GetMainCanvasSlot();
            slot.EvChanged += Pause;
            slot.EvEmptied += Pause;
            slot.EvSpriteFrameEmptied += Pause;
        }

        public void Play()
        {
            if (context.Mode == EditorModeType.Normal && slot.Canvas != null && slot.Canvas.SpriteFrames.Count > 0)
            {
                context.ActivateMode(EditorModeType.PlaySpriteOnCanvas);
            }
        }

        public void Pause()
        {
            if (IsPlaying)
            {
                context.DeactivateMode();
            }
        }

        /// <summary>
        /// Playback holds nothing that needs closing, so a request to end it is always accepted.
        /// </summary>
        private void onRequestToDeactivateMode(EditorContextDeactivationRequestArgs args)
        {
            if (args.Mode == EditorModeType.PlaySpriteOnCanvas) args.AcceptRequest();
        }
    }
}
