/*
 * Creates each editor panel once with its view model and holds it for the life of the manager.
 * Docked containers borrow the wrapped panels by type through GetContainedPanel. Initial sizes
 * come from a layout panel data set, scaled by DPI, and SetPanelDataSet resizes the same instances
 * when another data set is applied. The canvas editor is kept outside the dictionary and only
 * joins the other panels in GetMainPanels.
 */
using SpriteEditor.Windows;
using SpriteEditor.ViewModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class MainPanelManager
    {
        public float DpiScale => canvasEdit.DpiScale;
        public int DpiRound(float value) => canvasEdit.DpiRound(value);

        private EditorLayoutPanelDataSet panelDataSet;

        /// <summary>
        /// Holds one entry per panel type; a second addPanel call for the same type would replace
        /// the first.
        /// </summary>
        private Dictionary<EditorPanelType, ContainedMainPanel> panels = [];
        private CanvasEditContainer canvasEdit;

        public MainPanelManager(EditorViewModel vm, UiStateService uiState, EditorLayoutPanelDataSet panelDataSet)
        {
            this.panelDataSet = panelDataSet;

            canvasEdit = new(vm.ViewModels.CanvasEdit, uiState);
            addPanel(EditorPanelType.ToolMenu, new ToolMenuPanel(vm.ViewModels.ToolMenu));
            addPanel(EditorPanelType.ToolOption, new ToolOptionPanel(vm.ViewModels.ToolOption));
            addPanel(EditorPanelType.ColorPicker, new ColorPickerPanel(vm.ViewModels.ColorPicker, uiState));
            addPanel(EditorPanelType.Palette, new PalettePanel(vm.ViewModels.Palette, uiState));
            addPanel(EditorPanelType.LayerList, new LayerListPanel(vm.ViewModels.LayerList, uiState));
            addPanel(EditorPanelType.FrameAnimation, new FrameAnimationPanel(vm.ViewModels.FrameAnimation, uiState));
            addPanel(EditorPanelType.SpriteAnimation, new SpriteAnimationPanel(vm.ViewModels.SpriteAnimation, uiState));
            addPanel(EditorPanelType.SpritePlayer, new SpritePlayerPanel(vm.ViewModels.SpritePlayer, uiState));
            addPanel(EditorPanelType.Preview, new PreviewPanel(vm.ViewModels.Preview, uiState));
        }

        private void addPanel(EditorPanelType type, AdvancedPanel panel)
        {
            // The stored size is scaled by the panel's DPI before ContainedMainPanel takes it as
            // both the preferred and the reserved height.
            panel.Size = panel.DpiSize(panelDataSet.GetPanelData(type).Bounds.Size);
            panels[type] = new(type, panel);
        }

        public void SetPanelDataSet(EditorLayoutPanelDataSet panelDataSet)
        {
            this.panelDataSet = panelDataSet;

            foreach (var (type, contained) in panels)
            {
                var data = panelDataSet.GetPanelData(type);
                // SetSize resets StandardHeight and ReservedHeight, so sizes set by earlier
                // separator drags are replaced by the data set's size.
                contained.SetSize(data.Bounds.Size);
            }
        }

        public CanvasEditContainer GetCanvasEdit() => canvasEdit;
        /// <summary>
        /// The indexer throws KeyNotFoundException for a type that was never added, such as
        /// CanvasEdit.
        /// </summary>
        public ContainedMainPanel GetContainedPanel(EditorPanelType type) => panels[type];
        public AdvancedPanel GetPanel(EditorPanelType type) => panels[type].Panel;

        public Dictionary<EditorPanelType, IMainPanel> GetMainPanels()
        {
            var dic = new Dictionary<EditorPanelType, IMainPanel>();
            // Panels that do not implement IMainPanel are left out of the result.
            if (canvasEdit is IMainPanel cipanel) dic.Add(EditorPanelType.CanvasEdit, cipanel);
            foreach (var (pnlType, item) in panels)
            {
                if (item.Panel is IMainPanel pipanel) dic.Add(pnlType, pipanel);
            }
            return dic;
        }
    }
}
