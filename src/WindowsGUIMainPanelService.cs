using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// Answers the view model's questions about the main panels from the panel controls
    /// themselves. The canvas area is reached under EditorPanelType.CanvasEdit.
    /// </summary>
    internal class WindowsGUIMainPanelService : IMainPanelService
    {
        private MainPanelManager panels;

        public WindowsGUIMainPanelService(MainPanelManager panels)
        {
            this.panels = panels;
        }

        private AdvancedPanel getPanel(EditorPanelType panel)
            => panel == EditorPanelType.CanvasEdit ? panels.GetCanvasEdit() : panels.GetPanel(panel);

        public Point GetScreenPosition(EditorPanelType panel)
            => getPanel(panel).PointToScreen(Point.Empty);

        public Size GetSize(EditorPanelType panel)
            => getPanel(panel).Size;

        /// <summary>
        /// Horizontal centre of the panel, in screen coordinates.
        /// </summary>
        public int GetMiddle(EditorPanelType panel)
        {
            var p = getPanel(panel);
            return p.PointToScreen(Point.Empty).X + p.Width / 2;
        }

        /// <summary>
        /// The height the panel is laid out at when nothing squeezes or stretches it.
        /// </summary>
        public int GetDefaultHeight(EditorPanelType panel)
            => panel == EditorPanelType.CanvasEdit ? panels.GetCanvasEdit().Height : panels.GetContainedPanel(panel).StandardHeight;

        /// <summary>
        /// The size is given at 96 DPI and scaled to the panel's DPI.
        /// </summary>
        public void SetSize(EditorPanelType panel, SizeF size)
        {
            if (panel == EditorPanelType.CanvasEdit)
            {
                var c = panels.GetCanvasEdit();
                c.Size = c.DpiSize(size);
            }
            else
            {
                var contained = panels.GetContainedPanel(panel);
                contained.SetSize(contained.Panel.DpiSize(size));
            }
        }

        /// <summary>
        /// Shows the highlight frame on the given panel only; EditorPanelType.None clears it.
        /// </summary>
        public void HighlightPanel(EditorPanelType panel)
        {
            foreach (var pair in panels.GetMainPanels())
            {
                pair.Value.Highlight.Visible = pair.Key == panel;
            }
        }
    }
}
