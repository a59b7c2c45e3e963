/*
 * Style pack for the preview. SetStyles builds a single plain box Body from the theme source's
 * canvas background, panel border, transparent colour and disabled opacity; DisposeStyles has
 * nothing to release.
 */
namespace SpriteEditor.DataTransferObject
{
    using Domain.Theme;

    internal class SqStylePackPreview : SqStylePack
    {
        public SqStylePlainBox Body { get; private set; }

        public SqStylePackPreview(SqTheme theme)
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
