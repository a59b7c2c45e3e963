/*
 * Preview panel that stretches the GL body over its whole area and places a menu in the
 * bottom-right corner. The body is created only once GLPaint is initialized, either at once or
 * from EvInitialized. Until then body is null, and setLayout places only the menu. The menu starts
 * hidden and is shown only while the panel is enabled and the pointer is inside the panel.
 */
using System.Windows.Forms;
using SpriteEditor.Windows;

namespace SpriteEditor
{
    internal class PreviewPanel : AdvancedPanel, IMainPanel, IDefocusablePanel
    {
        private PreviewViewModel vm;
        private UiStateService uiState;
        private PreviewBody? body;
        private PreviewMenu menu;
        private bool enabled;

        public PanelHighlightAgent Highlight { get; }
        public DefocusAgent DefocusAgent { get; } = new(false);

        public PreviewPanel(PreviewViewModel vm, UiStateService uiState)
        {
            this.vm = vm;
            this.uiState = uiState;

            menu = new(vm);
            menu.Visible = false;
            menu.MouseEnter += (_, _) => setMenuVisible();
            menu.EvMouseLeave += () => setMenuVisible();

            Highlight = new PanelHighlightAgent(this);

            Controls.Add(menu);
            Controls.Add(DefocusAgent);
            Controls.AddRange(Highlight.Controls);

            vm.Bind.Theme.Preview(this, x =>
            {
                Highlight.Style = x.Components.PanelHighLight;
            });

            vm.Enabled.Bind(x =>
            {
                enabled = x;
                setMenuVisible();
            });

            if (GLPaint.IsInitialized)
            {
                initBody();
                return;
            }
            GLPaint.EvInitialized += initBody;
        }

        private void initBody()
        {
            body = new(vm, uiState);
            body.MouseEnter += (_, _) => setMenuVisible();
            body.MouseLeave += (_, _) => setMenuVisible();
            Controls.Add(body);

            setLayout();
        }

        private void setLayout()
        {
            int menuWidth = menu.ContentSize.Width;
            int menuHeight = menu.ContentSize.Height;
            menu.Bounds = new Rectangle(Width - menuWidth, Height - menuHeight, menuWidth, menuHeight);

            if (body != null)
                body.Bounds = new Rectangle(0, 0, Width, Height);
        }

        private void setMenuVisible()
        {
            // Visibility depends on the pointer's screen position, not on which child raised the
            // event, so moving between the body and the menu keeps the menu up. For example, a
            // panel at screen position (100, 100) sized 200 × 150 shows the menu for x from 100 to
            // 299.
            Rectangle bounds = new(PointToScreen(Point.Empty), ClientSize);
            Point cursor = Cursor.Position;

            menu.Visible =
                enabled &&
                cursor.X >= bounds.X &&
                cursor.X < bounds.Right &&
                cursor.Y >= bounds.Y &&
                cursor.Y < bounds.Bottom;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
            Invalidate();
        }
    }
}
