/*
 * A ScrollablePanel whose scrolled Body is an AdvancedTextViewerBody. Text is forwarded to that
 * body, and each style change copies Style.Body onto it.
 */
namespace SpriteEditor
{
    internal class AdvancedTextViewer : ScrollablePanel
    {
        private AdvancedTextViewerBody body;
        public string Text
        {
            get => body.Text;
            set => body.Text = value;
        }

        public AdvancedTextViewer() : base()
        {
            EvStyleChanged += onStyleChanged;
            body = new AdvancedTextViewerBody();
            Body = body;

            ScrollBar.Width = DpiRound(12);
        }

        private void onStyleChanged()
        {
            body.Style = Style.Body;
        }
    }
}
