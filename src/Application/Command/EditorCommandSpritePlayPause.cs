/*
 * Toggles sprite playback: it pauses when the playback helper reports it is playing and starts
 * playback otherwise, so repeated calls alternate.
 */
using SpriteEditor.Application.Helper;

namespace SpriteEditor.Application.Command {
    internal class EditorCommandSpritePlayPause : IEditorCommand {
        SpritePlaybackAppHelper playback;

        public EditorCommandSpritePlayPause(SpritePlaybackAppHelper playback) {
            this.playback = playback;
        }

        public void Execute(EditorCommandArgs args) {
            if (playback.IsPlaying) {
                playback.Pause();
            } else {
                playback.Play();
            }
        }
    }
}
