/*
 * Style pack for the sprite player. Body is built from the same four theme source values as the
 * preview pack's Body, and DisposeStyles has nothing to release.
 */
namespace SpriteEditor.DataTransferObject
{
    using Domain.Theme;

    internal class SqStylePackSpritePlayer : SqStylePack
    {
        public SqStylePlainBox Body { get; private set; }

        public SqStylePackSpritePlayer(SqTheme theme)
            : base(theme)
        { }

        protected override void SetStyles(SqTheme theme)
        {
            var s = theme.Source;
            Body = new SqStylePlainBox(s.CanvasEditBack, s.PanelBorder, s.Transparent, s.DisabledOpacity);
        }

        protected override void DisposeStyles()
        { }
    }
}
