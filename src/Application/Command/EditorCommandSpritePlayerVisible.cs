using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Application.Command
{
    /// <summary>
    /// Shows or hides the sprite player. The visibility is a setting, so it holds for every canvas
    /// and is kept across sessions.
    /// </summary>
    internal class EditorCommandSpritePlayerVisible : IEditorCommand
    {
        private readonly EditorSettings settings;

        public EditorCommandSpritePlayerVisible(EditorSettings settings)
        {
            this.settings = settings;
        }

        public void Execute(EditorCommandArgs args)
        {
            settings.SpriteAnimation.PlayerVisible = !settings.SpriteAnimation.PlayerVisible;
        }
    }
}
