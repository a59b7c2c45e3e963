/*
 * Hosts the palette panel: a header stacked above the palette list, with the list stretched to
 * take whatever height the group leaves. The group is laid out over the whole client area at
 * construction and again on every size change. The theme binding keeps the highlight style
 * current.
 */
using System.Windows.Forms;
using SpriteEditor.Windows;

namespace SpriteEditor
{
    internal class PalettePanel : AdvancedPanel, IMainPanel, IDefocusablePanel
    {
        private PaletteHeader header;
        private PaletteListView list;
        private ControlGroupAlignVertical group;

        public PanelHighlightAgent Highlight { get; }
        public DefocusAgent DefocusAgent { get; } = new(false);

        public PalettePanel(ViewModel.PaletteViewModel vm, UiStateService uiState)
        {
            header = new(vm.HeaderViewModel);
            list = new(vm.ListViewModel, uiState);
            // The order in the group sets the vertical order: the header first, then the list.
            group = new([header, list]);
            group.SetStretchComponent(list);
            Highlight = new PanelHighlightAgent(this);

            Controls.Add(header);
            Controls.Add(list);
            Controls.Add(DefocusAgent);
            Controls.AddRange(Highlight.Controls);

            vm.Bind.Theme.Palette(this, x =>
            {
                Highlight.Style = x.Components.PanelHighLight;
            });

            setLayout();
        }

        private void setLayout()
        {
            group.UpdateLayout(new Rectangle(Point.Empty, Size));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }
    }
}
